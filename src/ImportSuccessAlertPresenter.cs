/// <summary>
/// Confirms a finished account import with localized text. Pressing OK sends the app to the main
/// menu first and then closes the alert.
/// </summary>
public class ImportSuccessAlertPresenter : GenericModalAlertPopupPresenter<SongDownloadError, MBModalAlertPopupView>
{    
    private const string LS_HEADER = "TAMTransferCompleteAlertTitle";
    private const string LS_MESSAGE = "TAMTransferCompleteAlertMessage";
    
    protected override void SetupAlert ()
    {
        m_view.HeaderLabel.Text = LStr.Get (LS_HEADER);
        
        m_view.MessageLabel.Text = LStr.Get (LS_MESSAGE);
        m_view.CancelButton.Text = LStr.Get (LStr.ALERT_OK);
    }
    
    protected override void OnCancelButtonClicked (IUIObject o)
    {
        ServiceLocator.Get.GetService<AppController>().GoToPlace (MainMenuScreen.PLACE);
        Close();
    }
}
