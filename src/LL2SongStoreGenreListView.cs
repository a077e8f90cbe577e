/*
 * Cell list view whose cells are genre cells built by the genre cell factory.
 */
using UnityEngine;

public class LL2SongStoreGenreListView : GenericCellListView<LL2SongStoreGenreCellView, LL2SongStoreGenreCellFactory>
{
}
