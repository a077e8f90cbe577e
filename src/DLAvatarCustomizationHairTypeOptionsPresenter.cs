/*
 * Ties the hair toggle to the model's active hair type options: it writes options[state] to the
 * model and maps a configured hair type back to a toggle state.
 */
using UnityEngine;

public class DLAvatarCustomizationHairTypeOptionsPresenter : DLAvatarCustomizationToggleOptionsPresenter
{

    #region DLAvatarCustomizationToggleOptionsPresenter

    protected override void ApplyToggleValueToModel()
    {
        AvatarHairType[] options = Model.ActiveHairTypeOptions;
        AvatarHairType newConfigVal = options[Mathf.Clamp(m_view.ToggleButton.StateNum, 0, options.Length-1)];
        Model.SetHairType( newConfigVal );
    }

	protected override int ConfigValueAsInt {
		get { return (int)Model.Config.HairType; }
	}

    protected override string LabelDisplayText {
        get { return "Hair:"; }
    }

    protected override int ConfigToToggleStateNum(int configVal) {
        // sure would be nice if these enums were all in the same order.
        AvatarHairType avatarHairTypeVal = (AvatarHairType)configVal;
        // Male and female types share state positions. MaleBald or FemaleMedium gives state 1,
        // MaleLong or FemaleShort gives 2, and every other type gives 0.
        switch( avatarHairTypeVal ) {
            case AvatarHairType.MaleBald:
            case AvatarHairType.FemaleMedium:
                return 1;
            case AvatarHairType.MaleLong:
            case AvatarHairType.FemaleShort:
                return 2;
            default:
                return 0; // default type.
        }
    }
    #endregion



}
