/// <summary>
/// Shows a coming-soon popup with header and OK text only, blanking the message, and closes itself
/// on OK without calling the base cancel handler.
/// </summary>
public class MultiPlayerComingSoonAlertPresenter : TWSErrorAlertPopupPresenter
{
    private static string LS_MULTIPLAYER_COMING_SOON = "MPCComingSoon";

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_MULTIPLAYER_COMING_SOON);
        m_view.MessageLabel.Text = string.Empty;
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }

    protected override void OnCancelButtonClicked(IUIObject o)
    {
        this.Close();
    }
}
