using UnityEngine;

/// <summary>
/// Head toggle. Writes Config.HeadType directly instead of going through a setter on the model.
/// </summary>
public class DLAvatarCustomizationHeadOptionsPresenter : DLAvatarCustomizationToggleOptionsPresenter
{

    #region DLAvatarCustomizationToggleOptionsPresenter

    protected override void ApplyToggleValueToModel()
    {
        AvatarHeadType[] options = Model.ActiveHeadOptions;
        AvatarHeadType newConfigVal = options[Mathf.Clamp(m_view.ToggleButton.StateNum, 0, options.Length-1)];
        Model.Config.HeadType = newConfigVal;
    }

	protected override int ConfigValueAsInt {
		get { return (int)Model.Config.HeadType; }
	}

    protected override string LabelDisplayText {
        get { return "Head:"; }
    }

    /// <summary>
    /// With 3 head options, a config value of 4 maps to state 1.
    /// </summary>
    protected override int ConfigToToggleStateNum(int configVal) {
        // assumes the native order of the enums is same as add-head order, ie. AvatarHeadType.Head1 is "A", etc
        return configVal % Model.ActiveHeadOptions.Length;   // default value is 1st child ("A");
    }

    #endregion
}
