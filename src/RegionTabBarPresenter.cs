/*
 * Sets up one tab per region type from the leaderboard model, up to the number of tab views. Any
 * extra region types or tabs are skipped. Each bound tab gets a new RegionTabModel before Reset
 * and Bind. Unbind unbinds every tab and then releases the bar view.
 */
using MiscUI;

public class RegionTabBarPresenter : MBGenericViewComponentPresenter<LeaderBoardModel, RegionTabBarView>
{	
	public RegionTabBarPresenter()
	{
	}
	
	public override void Bind()
	{
		for (int i = 0; i < Model.RegionTypes.Length && i < m_view.Tabs.Length; ++i)
		{
			RegionTabModel model = new RegionTabModel(Model.RegionTypes[i]);
		
			RegionTabPresenter presenter = m_view.Tabs[i].Presenter as RegionTabPresenter;
			presenter.Model = model;
			presenter.Reset();
			presenter.Bind();
		}
	}
	
	public override void Go()
	{
		for (int i = 0; i < Model.RegionTypes.Length && i < m_view.Tabs.Length; ++i)
		{
			m_view.Tabs[i].Presenter.Go();
		}
	}
	
	public override void Unbind()
	{
		foreach (RegionTabView view in m_view.Tabs)
		{
			view.Presenter.Unbind();
		}
		m_view.Release();
	}
}
