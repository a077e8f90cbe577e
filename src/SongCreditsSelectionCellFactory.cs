/// <summary>
/// Factory type producing song credits selection cells, adding nothing of its own.
/// </summary>
public class SongCreditsSelectionCellFactory : GenericCellViewFactory<SongCreditsSelectionCellView>
{
}
