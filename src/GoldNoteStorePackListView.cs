/// <summary>
/// Cell list view pairing GoldNotePackCellView with its factory.
/// </summary>
public class GoldNoteStorePackListView : GenericCellListView<GoldNotePackCellView, GoldNotePackCellFactory>
{
}
