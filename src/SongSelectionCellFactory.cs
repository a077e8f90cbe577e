/// <summary>
/// Cell view factory specialized for song selection cells, with no added members.
/// </summary>
public class SongSelectionCellFactory : GenericCellViewFactory<SongSelectionCellView> {}
