using UnityEngine;


/// <summary>
/// Presenter class for the Refer a Friend screen. This screen has
/// been mocked up, but has not been fully implemented.
/// </summary>
public class ReferAFriendPresenter: SongMgmtScreenPresenter<DefaultModel, ReferAFriendView> 
{
    // Resource strings
    private const string LS_HEADER              = "EFReferAFriendHeader";
    private const string LS_BTN_SEND_BUTTON     = "EFSendButton";
    private const string LS_MESSAGE             = "EFReferAFriendMessage";

    private const string LS_MY_EMAIL            = "EFMyEmailLabel";
    private const string LS_FRIENDS_EMAIL       = "EFFriendsEmailLabel";

    // Default email addresses
    private const string DEFAULT_MY_EMAIL       = "me@example.com";
    private const string DEFAULT_FRIEND_EMAIL   = "friend@example.com";


    public override Place Place
    {
        // The navigation system matches this screen by this shared Place instance.
        get { return ReferAFriendScreen.PLACE; }
    }

    protected override int ScreenPanelIndex
    {
        // Index of this screen's panel among the screen panels; it must match the scene layout.
        get { return ScreenMenuManager.PANEL_REFER_FRIEND; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    /// <summary>
    /// Provides immediate behavior.
    /// </summary>
    protected override void ScreenGoSetup()
    {
        
        // Set the body of the message.
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
        m_view.BodyLabel.Text = LStr.Get(LS_MESSAGE);

        // Show background.
        m_view.Bkg.Hide(false);

        // Set the Send Button label.
        m_view.SendButton.Text = LStr.Get(LS_BTN_SEND_BUTTON);

        // Set the email labels for the friend and me.
        m_view.MyEmailLabel.Text = LStr.Get(LS_MY_EMAIL);
        m_view.FriendEmailLabel.Text = LStr.Get(LS_FRIENDS_EMAIL);

    }


    /// <summary>
    /// Provides behavior after resources are loaded.
    /// </summary>
    protected override void ScreenGoLoaded()
    {

        // Populate the the text fields.
        m_view.MyEmailTextField.Text = DEFAULT_MY_EMAIL;
        // These same constants are compared on focus, so a field still holding its placeholder is
        // cleared when tapped.
        m_view.FriendEmailTextField.Text = DEFAULT_FRIEND_EMAIL;

    }

    /// <summary>
    /// Overrides the parent. Binds the buttons for the screen.
    /// </summary>
    protected override void ScreenBind()
    {

        // Set up the send button to respond to a click.
        m_view.SendButton.SetValueChangedDelegate(OnSendEmailClicked);

        // Set up the two textfields.
        m_view.MyEmailTextField.SetFocusDelegate(OnMyEmailTextFocus);
        // Focus handlers clear the placeholder text so the player types into an empty field.
        m_view.FriendEmailTextField.SetFocusDelegate(OnFriendEmailTextFocus);

    }

    /// <summary>
    /// Overrides the parent. Un-binds the buttons for the screen.
    /// </summary>
    protected override void ScreenUnbind()
    {
        // Clear the send button delegate.
        m_view.SendButton.SetValueChangedDelegate(null);

        // Every delegate set in ScreenBind is cleared here, so a hidden screen keeps no handlers
        // on the shared controls.
        m_view.MyEmailTextField.SetFocusDelegate(null);
        m_view.FriendEmailTextField.SetFocusDelegate(null);

    }

#region Button response methods
    /// <summary>
    /// Responds to the OnClick event of the Send Email button.
    /// </summary> 
    /// <param name="o">The clicked control.</param>
    private void OnSendEmailClicked(IUIObject o) 
    {

        // Sending only logs the click; no e-mail is sent from here.
        Debug.Log("[" + Time.time + "] Send email button clicked.");
    }
#endregion

#region TextField column response methods

    private void OnMyEmailTextFocus(UITextField textField) 
    {
        // Only the untouched placeholder is cleared; anything the player typed stays when the
        // field regains focus.
        if (m_view.MyEmailTextField.Text == DEFAULT_MY_EMAIL) 
        {
            m_view.MyEmailTextField.Text = string.Empty;
        }
    }

    private void OnFriendEmailTextFocus(UITextField textField) 
    {

        // Same rule as for the player's own address: only the default text is wiped.
        if (m_view.FriendEmailTextField.Text == DEFAULT_FRIEND_EMAIL) 
        {
            m_view.FriendEmailTextField.Text = string.Empty;
        }
    }

#endregion

}
