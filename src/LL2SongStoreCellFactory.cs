/// <summary>
/// Cell view factory specialized to build song pack store cell views.
/// </summary>
public class LL2SongStoreCellFactory : GenericCellViewFactory<LL2SongStoreCellView>
{
}
