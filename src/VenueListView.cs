/// <summary>
/// Cell list view of venue cells built by VenueCellFactory.
/// </summary>
public class VenueListView : GenericCellListView<VenueCellView, VenueCellFactory>
{
}
