/// <summary>
/// Shows the model's Message as the header, which TransAccountPresenter fills with the export code.
/// Pressing OK navigates to the main menu before the alert closes.
/// </summary>
public class ExportSuccessAlertPresenter : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{    
    private const string LS_PASS_MESSAGE = "TAXInstructionsLabel";
    
    protected override void SetupAlert ()
    {
        m_view.HeaderLabel.Text = Model.Message;
        m_view.MessageLabel.Text = LStr.Get (LS_PASS_MESSAGE);
        m_view.CancelButton.Text = LStr.Get (LStr.ALERT_OK);
    }
    
    protected override void OnCancelButtonClicked (IUIObject o)
    {
        ServiceLocator.Get.GetService<AppController>().GoToPlace (MainMenuScreen.PLACE);
        Close();
    }
}
