/*
 * Presents one region tab, labelled with the display name of its region type; a click dispatches
 * LEADER_BOARD_SET_REGION with that region type. The button shows state 1 when the leaderboard
 * model's current region equals this tab's region and state 0 otherwise. A null current region
 * selects no tab.
 */
using System;
using MiscUI;

public class RegionTabPresenter : MBGenericViewComponentPresenter<RegionTabModel, RegionTabView>
{
	public RegionTabPresenter()
	{
	}
	
	public override void Bind()
	{
		m_view.TabButton.SetValueChangedDelegate(OnTabClicked);
	}

	public override void Go()
	{
		m_view.TabButton.Text = LStr.RegionTypeDisplayName(Model.RegionType);
		UpdateSelectedStatus();
	}
	
	public override void Unbind()
	{
		m_view.TabButton.SetValueChangedDelegate(null);
	}
	
	public void UpdateSelectedStatus()
	{
		String curRegionType = ServiceLocator.Get.GetService<LeaderBoardModel>().CurRegionType;
		if ((curRegionType != null) && (curRegionType == Model.RegionType))
		{
			m_view.TabButton.SetState(1);		
		}
		else
		{
			m_view.TabButton.SetState(0);		
		}
	}
	
	private void OnTabClicked(IUIObject o)
	{
		NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.LEADER_BOARD_SET_REGION, Model.RegionType);		
	}
}
