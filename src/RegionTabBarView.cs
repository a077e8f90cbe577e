/// <summary>
/// Holds the region tab views; Release releases each tab in turn.
/// </summary>
public class RegionTabBarView : MBView
{
	public RegionTabView[] m_tabs;

	public RegionTabBarView()
	{
	}
	
	public RegionTabView[] Tabs
	{
		get { return m_tabs; }	
	}
	
	public override void Release()
	{
		foreach (RegionTabView view in m_tabs)
		{
			view.Release();
		}
	}
}
