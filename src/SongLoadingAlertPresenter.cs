/// <summary>
/// Alert shown while a song loads.
/// </summary>
public class SongLoadingAlertPresenter : GenericModalAlertPopupPresenter<NoModel, MBModalAlertPopupView>
{
	protected override void SetupAlert()
	{
		m_view.HeaderLabel.Text = "Loading Song";
		m_view.MessageLabel.Text = "Please wait...";
	}
}
