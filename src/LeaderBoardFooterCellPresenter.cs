/*
 * Drives the footer cell at the bottom of the leaderboard list. Its button shows the shared
 * model's page size, so a page size of 25 reads "25 More", and a click asks the model to add more
 * items below.
 */
using MiscUI;

public class LeaderBoardFooterCellPresenter : MBGenericViewComponentPresenter<LeaderBoardModel, LeaderBoardFooterCellView>
{
	public LeaderBoardFooterCellPresenter()
	{
	}
		
	public override LeaderBoardModel Model
	{
		get 
		{
			return ServiceLocator.Get.GetService<LeaderBoardModel>();
		}
	}
	
	public override void Bind()
	{
		m_view.MoreButton.SetValueChangedDelegate(OnMoreClick);
	}

	public override void Go()
	{			
		int amount = Model.PageSize;
		m_view.MoreButton.Text = amount + " More";
	}
	
	public override void Unbind()
	{
		m_view.MoreButton.SetValueChangedDelegate(null);
	}
		
	private void OnMoreClick(IUIObject o)
	{
		Model.AddMoreBelow();	
	}
}
