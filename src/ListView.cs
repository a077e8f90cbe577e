/// <summary>
/// View of a scrolling list; AddItem puts a new cell at a position in the list and returns it.
/// </summary>
public abstract class ListView : MBView
{
	public UIScrollList m_scrollList;

	public UIScrollList ScrollList
	{
		get { return m_scrollList; }
	}

	public abstract View AddItem(int position);
}
