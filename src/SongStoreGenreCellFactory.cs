/// <summary>
/// Cell view factory specialized for song store genre cells, with no added members.
/// </summary>
public class SongStoreGenreCellFactory : GenericCellViewFactory<SongStoreGenreCellView> {}
