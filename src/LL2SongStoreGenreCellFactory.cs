/// <summary>
/// Cell view factory specialized to build genre cell views.
/// </summary>
public class LL2SongStoreGenreCellFactory : GenericCellViewFactory<LL2SongStoreGenreCellView>
{
}
