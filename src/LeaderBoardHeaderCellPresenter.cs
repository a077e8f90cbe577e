/*
 * Drives the header cell at the top of the leaderboard list. Its top button loads the top list and
 * its more button asks the model to add items above.
 */
using MiscUI;

public class LeaderBoardHeaderCellPresenter : MBGenericViewComponentPresenter<LeaderBoardModel, LeaderBoardHeaderCellView>
{
	public LeaderBoardHeaderCellPresenter()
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
		m_view.TopButton.SetValueChangedDelegate(OnTopClick);
		m_view.MoreButton.SetValueChangedDelegate(OnMoreClick);
	}

	public override void Go()
	{
		m_view.TopButton.Text = "Top " + Model.PageSize;
		
		int amount = Model.PageSize;
		// The more count is capped at the number of ranks above the first shown item. For example,
		// page size 25 with first rank 10 shows "9 More", while first rank 30 keeps "25 More".
		if (amount > Model.RankOfFirstItem)
		{
			amount = Model.RankOfFirstItem - 1;	
		}
		m_view.MoreButton.Text = amount + " More";
	}
	
	public override void Unbind()
	{
		m_view.TopButton.SetValueChangedDelegate(null);
		m_view.MoreButton.SetValueChangedDelegate(null);
	}
	
	private void OnTopClick(IUIObject o)
	{
		Model.LoadTopList();
	}
	
	private void OnMoreClick(IUIObject o)
	{
		Model.AddMoreAbove();		
	}
}
