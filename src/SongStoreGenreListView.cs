using UnityEngine;

/// <summary>
/// List to display SongPacks and allow for the selection of genres.
/// </summary>
public class SongStoreGenreListView : GenericCellListView<SongStoreGenreCellView, SongStoreGenreCellFactory>
{
}
