/// <summary>
/// Contract for store cell content that attaches to a cell background.
/// </summary>
public interface CellViewContent 
{
	void AddToStoreCellBkg (CellViewBkg cellBkg);
	CellViewBkg CellViewBkg {get;}
}
