/// <summary>
/// Generic cell factory specialised to produce GoldNotePackCellView cells.
/// </summary>
public class GoldNotePackCellFactory : GenericCellViewFactory<GoldNotePackCellView>
{
}
