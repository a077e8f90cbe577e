/// <summary>
/// Maps the gender toggle to the avatar body type. State labels are set at the numeric enum values
/// of Male and Female. When the toggle changes, state 0 writes Male to the model and any other
/// state writes Female.
/// </summary>
public class DLAvatarCustomizationBodyOptionsPresenter : DLAvatarCustomizationToggleOptionsPresenter
{

    #region DLAvatarCustomizationToggleOptionsPresenter

    protected override void UpdateToggleOptions() {
        m_view.ToggleButton.SetStateLabel( (int)AvatarBodyType.Male, "Male" );
        m_view.ToggleButton.SetStateLabel( (int)AvatarBodyType.Female, "Female" );
    }

    protected override void ApplyToggleValueToModel()
    {
        if( m_view.ToggleButton.StateNum == 0 ) {
            Model.SetBodyType( AvatarBodyType.Male );
        }
        else {
            Model.SetBodyType( AvatarBodyType.Female );
        }
    }

    protected override string LabelDisplayText {
        get { return "Gender:"; }
    }

    protected override int ConfigValueAsInt {
        get { return (int)Model.Config.BodyType; }
    }

    #endregion

}
