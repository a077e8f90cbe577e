using UnityEngine;

/// <summary>
/// Extension of the GenericCellist view for music store song packs.
/// </summary>
public class StoreLibraryListView : GenericCellListView<LibrarySongCellView, LibrarySongCellFactory>
{
}
