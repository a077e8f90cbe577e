/// <summary>
/// Exposes one avatar option's state toggle button and caption label from their placements.
/// </summary>
public class DLAvatarCustomizationToggleOptionsView : MBView {
    public LLStateToggleButtonPlacement m_toggleButton;
    public LLLabelPlacement m_label;

    #region Accessors

    public UIStateToggleBtn ToggleButton {
        get { return m_toggleButton.ManagedObject; }
    }

    public SpriteText Label {
        get { return m_label.ManagedObject; }
    }

    #endregion
}
