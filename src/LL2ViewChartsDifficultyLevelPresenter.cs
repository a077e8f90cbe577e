/// <summary>
/// Shows one difficulty level of a song on the charts screen. Go fills the label and, when the
/// level is unlocked, its comma-grouped high score and star count; otherwise it shows the lock. A
/// tap sets the shared leaderboard model to the global region, the chart's song and this level,
/// then opens the leaderboard screen.
/// </summary>
public class LL2ViewChartsDifficultyLevelPresenter : MBGenericViewPlacementPresenter<DifficultyLevelModel, LL2DifficultyLevelView, LL2ViewChartsLevelPlacement>
{
	public override void Bind() 
	{
		View.Button.AddValueChangedDelegate( OnDifficultyTap);
	}
	
	public override void Unbind() 
	{
		View.Button.RemoveValueChangedDelegate( OnDifficultyTap);
	}

	public override void Go() 
	{
		View.Button.Text = string.Empty;
		
		View.Label.Text = Model.LevelDisplayName;
		View.Locked.Hide( Model.Unlocked);
		View.HighScore.Hide( !Model.Unlocked);
		View.Stars.Hide( !Model.Unlocked);
		
		if (Model.Unlocked)
		{
			View.HighScore.Text = string.Format("{0:#,###0}", Model.HighScore);
			View.Stars.Text = Model.Stars.ToString();
		}
	}
	
	private void OnDifficultyTap(IUIObject o)
	{
		LeaderBoardModel lbm = ServiceLocator.Get.GetService<LeaderBoardModel>();
		lbm.CurRegionType = RegionType.GLOBAL;
		lbm.Song = ServiceLocator.Get.GetService<ViewChartsModel>().Song;
		lbm.DifficultyLevel = Model;
		ServiceLocator.Get.GetService<AppController>().GoToPlace(LeaderBoardScreen.PLACE);
	}
}
