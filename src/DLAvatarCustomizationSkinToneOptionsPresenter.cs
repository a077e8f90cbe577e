/*
 * Ties the skin tone toggle to the model's active skin tone options, with toggle state i standing
 * for options[i]; the chosen tone is written straight into the config.
 */
using UnityEngine;

public class DLAvatarCustomizationSkinToneOptionsPresenter : DLAvatarCustomizationToggleOptionsPresenter
{

    #region DLAvatarCustomizationToggleOptionsPresenter

    protected override void ApplyToggleValueToModel()
    {
        AvatarSkinTone[] options = Model.ActiveSkinToneOptions;
        // Clamping keeps the index in range, so an out-of-range state picks the first or last
        // option.
        AvatarSkinTone newConfigVal = options[Mathf.Clamp(m_view.ToggleButton.StateNum, 0, options.Length-1)];
        Model.Config.SkinTone = newConfigVal;
    }

    protected override int ConfigValueAsInt {
 		get { return (int)Model.Config.SkinTone; }
    }

    /// <summary>
    /// Skin tones are shown without text, so every state label is emptied.
    /// </summary>
    protected override void UpdateToggleOptions() {
        for(int i=0; i<m_view.ToggleButton.States.Length; i++) {
            m_view.ToggleButton.SetStateLabel(i, string.Empty);
        }
    }

    protected override string LabelDisplayText {
        get { return "Skin Tone:"; }
    }

    /// <summary>
    /// Finds the configured tone by linear search over the active options; an unmatched value maps
    /// to state 0.
    /// </summary>
    protected override int ConfigToToggleStateNum(int configVal) {

        AvatarSkinTone avatarSkinToneVal = (AvatarSkinTone) configVal;
        AvatarSkinTone[] options = Model.ActiveSkinToneOptions;
        for(int i=0; i<options.Length; i++) {
            if( avatarSkinToneVal == options[i] ) {
                return i;
            }
        }
        return 0;   // default value
    }

    #endregion
}
