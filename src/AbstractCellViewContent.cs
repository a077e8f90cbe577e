/// <summary>
/// Content of a list cell. It sits on a cell background, whose button is the list item and clips
/// the content's objects; deleting the content deletes the whole cell.
/// </summary>
public abstract class AbstractCellViewContent : ActivatableView, CellViewContent
{
	private CellViewBkg m_cellViewBkg;

	public CellViewBkg CellViewBkg
	{
		get { return m_cellViewBkg; }
	}

	public ContainerClippingUIListButton Button
	{
		get { return m_cellViewBkg.Button; }
	}

	public void AddToStoreCellBkg(CellViewBkg cellBkg)
	{
		m_cellViewBkg = cellBkg;
		transform.parent = cellBkg.transform;
		AddClippableObjectsToCellBkg();
	}

	/// <summary>
	/// Registers the content's labels, controls and clippables with the background button.
	/// </summary>
	protected abstract void AddClippableObjectsToCellBkg();

	public override void Delete()
	{
		m_cellViewBkg.Delete();
	}
}
