using UnityEngine;

/// <summary>
/// The Refer a Friend view surfaces to via tapping on the "Refer a
/// Friend" button on the PlayerHomeView.
/// </summary>
public class ReferAFriendView: SongMgmtScreenViewBase 
{
    // Border graphic for with action buttons.
    public LLSpritePlacement m_Bkg;

    // Send Email button
    public LLButtonPlacement m_sendButton;

    // Labels
    public LLLabelPlacement m_headerLabelPlacement;
    /// <summary>
    /// Each placement wraps one EZ GUI control, exposed through a typed property below.
    /// </summary>
    public LLLabelPlacement m_bodyLabelPlacement;

    // Email form
    public LLTextFieldPlacement m_myEmailTextField;
    public LLTextFieldPlacement m_friendEmailTextField;
    public LLLabelPlacement m_myEmailLabel;
    public LLLabelPlacement m_friendEmailLabel;

    /// <summary>
    /// The properties hand out each placement's ManagedObject, so presenters work with the controls
    /// rather than the placements.
    /// </summary>
    public SpriteText HeaderLabel 
    {
        get { return m_headerLabelPlacement.ManagedObject; }
    }

    public SpriteText BodyLabel 
    {
        get { return m_bodyLabelPlacement.ManagedObject; }
    }

    public UIButton SendButton 
    {
        get { return m_sendButton.ManagedObject; }
    }

    public PackedSprite Bkg 
    {
        get { return m_Bkg.ManagedObject; }
    }

    #region Email form properties
    /// <summary>
    /// Text fields come back as UITextField so presenters can set text and focus delegates.
    /// </summary>
    public UITextField MyEmailTextField 
    {
        get { return m_myEmailTextField.ManagedObject; }
    }

    public UITextField FriendEmailTextField 
    {
        get { return m_friendEmailTextField.ManagedObject; }
    }

    public SpriteText MyEmailLabel 
    {
        get { return m_myEmailLabel.ManagedObject; }
    }

    public SpriteText FriendEmailLabel 
    {
        get { return m_friendEmailLabel.ManagedObject; }
    }
    #endregion
}
