/// <summary>
/// Cell factory typed for DLSongStoreCellView; all behaviour comes from the generic base.
/// </summary>
public class DLSongStoreCellFactory : GenericCellViewFactory<DLSongStoreCellView>
{

}
