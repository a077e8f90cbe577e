/// <summary>
/// List view pairing pack detail cells with their factory; it adds nothing.
/// </summary>
public class LL2PackDetailsListView : GenericCellListView<LL2PackDetailsCellView, LL2PackDetailsCellFactory>
{
}
