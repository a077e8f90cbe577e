/// <summary>
/// Cell list view pairing DLSongStoreCellView with DLSongStoreCellFactory; behaviour comes from the
/// generic base.
/// </summary>
public class DLSongStoreListView : GenericCellListView<DLSongStoreCellView, DLSongStoreCellFactory>
{

}
