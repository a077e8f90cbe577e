/*
 * Runs the import step of account transfer. ScreenGoSetup fills the labels and puts a placeholder
 * into the code field, and focusing the field clears that placeholder. Continue hands the field's
 * text to the transfer-account service; Cancel dispatches a back-button notification. The result
 * comes back as bus notifications: success opens the success alert, which returns to the main
 * menu, and an error opens the failure alert with the numeric code. ScreenUnbind removes the
 * listeners and delegates and closes both alerts.
 */
using UnityEngine;

public class TransAccountImportPresenter : SongMgmtScreenPresenter<DefaultModel, TransAccountImportView>
{
    public ImportFailedAlertPresenter m_importFailedAlertPresenter;
    public ImportSuccessAlertPresenter m_importSuccessAlertPresenter;
    
    /// <summary>
    /// Placeholder text; OnTextFieldFocus compares the field against it to tell whether the
    /// placeholder is still there.
    /// </summary>
    private const string DEFAULT_TEXT = "export code";
    private const string LS_TITLE = "PMTransferAccountTitle";
    private const string LS_HEADER = "TAMImportYourAccountAlertTitle";
    private const string LS_CONTINUE_BUTTON = "TAIImportButton";
    private const string LS_MESSAGE = "TAIInstructions";
    
    #region GenericViewComponentPresenter overrides
    
    public override Place Place { get { return TransAccountImportScreen.PLACE; } }
    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_TRANSFER_ACCOUNT_IMPORT; } }
    protected override bool DisplaysLogo { get { return false; } }
    
    protected override void ScreenGoSetup ()
    {
        m_view.Bkg.Hide (false);
        m_view.CancelButton.Text = LStr.Get (LStr.ALERT_CANCEL);
        // The Continue label is the literal English word and is not looked up through LStr.
        m_view.ContinueButton.Text = "Continue";
        m_view.MessageLabel.Text = LStr.Get (LS_MESSAGE);
        m_view.HeaderLabel.Text = LStr.Get (LS_HEADER);
        m_view.TextField.Text = DEFAULT_TEXT;
        m_view.TextField.Hide (false);
    }
    
    protected override void ScreenGoLoaded ()
    {
    }
    
    protected override void ScreenBind ()
    {
        NotificationBus.Get.RegisterListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, new NotificationTypeListener( ImportTransferFailed ) );
        NotificationBus.Get.RegisterListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, new NotificationTypeListener( ImportTransferSuccess ) );
        m_view.TextField.SetFocusDelegate (OnTextFieldFocus);
        m_view.CancelButton.SetValueChangedDelegate (OnCancelClicked);
        m_view.ContinueButton.SetValueChangedDelegate (OnContinueClicked);
    }
    
    protected override void ScreenUnbind ()
    {
        NotificationBus.Get.RemoveListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, new NotificationTypeListener( ImportTransferFailed ) );
        NotificationBus.Get.RemoveListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, new NotificationTypeListener( ImportTransferSuccess ) );
        m_view.CancelButton.SetValueChangedDelegate (null);
        m_view.ContinueButton.SetValueChangedDelegate (null);
        m_view.TextField.SetFocusDelegate (null);
        m_importFailedAlertPresenter.Close();
        m_importSuccessAlertPresenter.Close();
    }

    #endregion GenericViewComponentPresenter overrides
    
    #region notification responses
    
    private void ImportTransferSuccess (Notification n)
    {
        m_importSuccessAlertPresenter.Open();
    }
    
    private void ImportTransferFailed (Notification n)
    {
        // The body must be a boxed int; a null body or any other type throws on this unboxing
        // cast.
        int errorCode = (int)n.Body;
        
        // The code travels as text, so 102 becomes "102", which ImportFailedAlertPresenter maps to
        // the invalid-code header.
        m_importFailedAlertPresenter.Open (new TWSError(ErrorType.NONE, errorCode.ToString()));
    }
    
    #endregion notification responses
    
    #region button responses
    
    private void OnTextFieldFocus (UITextField textField)
    {
        // Text the player typed is kept; only the untouched placeholder is cleared.
        if (m_view.TextField.Text == DEFAULT_TEXT)
        {
            m_view.TextField.Text = string.Empty;
        }
    }
    
    private void OnCancelClicked (IUIObject o)
    {
        NotificationBus.Get.Dispatch<LLNotifications>( LLNotifications.BACK_BUTTON , null );
    }
    
    private void OnContinueClicked (IUIObject o)
    {
        // If the field was never focused, it still holds "export code", and that string is what
        // gets sent.
        ServiceLocator.Get.GetService<TransferAccountModel>().ImportAccount (m_view.TextField.Text);
    }

    #endregion button responses
}
