/// <summary>
/// Exposes the tab's state toggle button; Release deletes its placement.
/// </summary>
public class RegionTabView : MBView
{
	public LLStateToggleButtonPlacement m_tabButton;
			
	public RegionTabView()
	{
	}
		
	public UIStateToggleBtn TabButton
	{
		get { return m_tabButton.ManagedObject; }
	}
	
	public override void Release()
	{
		m_tabButton.Delete();
	}
}
