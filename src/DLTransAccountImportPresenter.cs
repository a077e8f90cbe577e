/*
 * Runs the screen where a user enters an export code to import an account. Setup fills the labels
 * with localized text and seeds the field with a placeholder that focusing clears; Continue hands
 * the field text to the transfer account model, and the import success or error notification opens
 * the matching alert. Cancel dispatches the back button notification. Unbinding removes the
 * listeners and delegates and closes both alerts.
 */
using UnityEngine;

public class DLTransAccountImportPresenter : SongMgmtScreenPresenter<DefaultModel, TransAccountImportView>
{
    /// <summary>
    /// Placeholder text; focusing clears the field only while it still holds exactly this text, so
    /// typed input is kept.
    /// </summary>
    private const string DEFAULT_TEXT = "export code";
    private const string LS_TITLE = "PMTransferAccount";
    private const string LS_HEADER = "TAMImportYourAccountAlertTitle";
    private const string LS_CONTINUE_BUTTON = "TAIImportButton";
    private const string LS_MESSAGE = "TAIInstructions";

    public ImportFailedAlertPresenter m_importFailedAlertPresenter;
    public ImportSuccessAlertPresenter m_importSuccessAlertPresenter;
    
    public override Place Place { get { return TransAccountImportScreen.PLACE; } }
    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_TRANSFER_ACCOUNT_IMPORT; } }
    protected override bool DisplaysLogo { get { return false; } }

    protected override void ScreenGoSetup()
    {
        m_view.Bkg.Hide(false);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_CANCEL);
        // Unlike the other labels, this text is not looked up through LStr.
        m_view.ContinueButton.Text = "Continue";
        m_view.MessageLabel.Text = LStr.Get(LS_MESSAGE);
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
        m_view.TextField.Text = DEFAULT_TEXT;
        m_view.TextField.Hide(false);
    }
    
    protected override void ScreenGoLoaded()
    {
    }

    protected override void ScreenBind()
    {
        NotificationBus.Get.RegisterListener(LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, ImportTransferFailed);
        NotificationBus.Get.RegisterListener(LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, ImportTransferSuccess);
        m_view.TextField.SetFocusDelegate(OnTextFieldFocus);
        m_view.CancelButton.SetValueChangedDelegate(OnCancelClicked);
        m_view.ContinueButton.SetValueChangedDelegate(OnContinueClicked);
    }
    
    protected override void ScreenUnbind()
    {
        NotificationBus.Get.RemoveListener(LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, ImportTransferFailed);
        NotificationBus.Get.RemoveListener(LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, ImportTransferSuccess);
        m_view.CancelButton.SetValueChangedDelegate(null);
        m_view.ContinueButton.SetValueChangedDelegate(null);
        m_view.TextField.SetFocusDelegate(null);
        m_importFailedAlertPresenter.Close();
        m_importSuccessAlertPresenter.Close();
    }

    private void ImportTransferSuccess(Notification n)
    {
        m_importSuccessAlertPresenter.Open();
    }

    private void ImportTransferFailed(Notification n)
    {
        // The error notification body must be a boxed int or the cast throws; the code becomes the
        // message text of a TWSError with ErrorType.NONE.
        int errorCode = (int) n.Body;
        m_importFailedAlertPresenter.Open( new TWSError(ErrorType.NONE, errorCode.ToString()));
    }

    private void OnTextFieldFocus(UITextField textField)
    {
        if (m_view.TextField.Text == DEFAULT_TEXT)
        {
            m_view.TextField.Text = string.Empty;
        }
    }

    private void OnCancelClicked(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON, null);
    }
    
    private void OnContinueClicked(IUIObject o)
    {
        // Sends whatever the field holds, which is the placeholder itself if the field was never
        // focused.
        ServiceLocator.Get.GetService<TransferAccountModel>().ImportAccount(m_view.TextField.Text);
    }
}
