/// <summary>
/// Alert that shows the message of the TWSError it opens with, with an OK button.
/// </summary>
public class TWSErrorAlertPopupPresenter : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{
	protected override void SetupAlert()
	{
		m_view.HeaderLabel.Text = string.Empty;
		m_view.MessageLabel.Text = Model.Message;
		m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
	}
}
