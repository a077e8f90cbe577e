/*
 * Ties the hair color toggle to the model's active hair color options, with toggle state i
 * standing for options[i].
 */
using UnityEngine;

public class DLAvatarCustomizationHairColorOptionsPresenter : DLAvatarCustomizationToggleOptionsPresenter {
    #region DLAvatarCustomizationToggleOptionsPresenter
    protected override void ApplyToggleValueToModel() {
        AvatarHairColor[] options = Model.ActiveHairColorOptions;
        // Clamping keeps the index in range, so state 4 with three options selects options[2].
        AvatarHairColor newConfigVal = options[Mathf.Clamp(m_view.ToggleButton.StateNum, 0, options.Length-1)];
        Model.SetHairColor( newConfigVal );
    }

    protected override int ConfigValueAsInt {
        get { return (int)Model.Config.HairColor; }
    }

    /// <summary>
    /// Hair colors are shown without text, so every state label is emptied.
    /// </summary>
    protected override void UpdateToggleOptions() {
        for(int i=0; i<m_view.ToggleButton.States.Length; i++) {
            m_view.ToggleButton.SetStateLabel(i, string.Empty);
        }
    }

    protected override string LabelDisplayText {
        get { return "Hair Color:"; }
    }

    /// <summary>
    /// A linear search for the configured color among the active options; a color that is not found
    /// maps to state 0.
    /// </summary>
    protected override int ConfigToToggleStateNum(int configVal) {

        AvatarHairColor avatarHairColorVal = (AvatarHairColor) configVal;
        AvatarHairColor[] options = Model.ActiveHairColorOptions;
        for(int i=0; i<options.Length; i++) {
            if( avatarHairColorVal == options[i] ) {
                return i;
            }
        }
        return 0;   // default value
    }

    #endregion
}
