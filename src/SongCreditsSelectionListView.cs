/// <summary>
/// List view type pairing song credits selection cells with their factory.
/// </summary>
public class SongCreditsSelectionListView : GenericCellListView<SongCreditsSelectionCellView, SongCreditsSelectionCellFactory>
{
}
