/// <summary>
/// Shows the stars of its model (a score, a challenge) on its SongStarsView.
/// </summary>
public class SongStarsPresenter : MBGenericViewComponentPresenter<SongStarsModel, SongStarsView>
{
	public void DisplayStars(ScoreModel score)
	{
		Model = score;
		Go();
	}

	public override void Go()
	{
		m_view.ShowStars(Model.Stars);
	}
}
