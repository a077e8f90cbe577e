/// <summary>
/// Tells the player which level to master to unlock a locked difficulty level.
/// </summary>
public class DifficultyLockedPopupPresenter : GenericModalAlertPopupPresenter<DifficultyLevelModel, MBModalAlertPopupView>
{
	protected override void SetupAlert()
	{
		m_view.HeaderLabel.Text = Model.LevelDisplayName + " Locked";
		m_view.MessageLabel.Text = "Earn 3 stars on " + Model.PrevLevelDisplayName + " to unlock " + Model.LevelDisplayName + ".";
		m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
	}
}
