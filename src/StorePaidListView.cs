/*
 * Cell list view of song-pack cells built by SongPackCellFactory.
 */
using UnityEngine;

public class StorePaidListView : GenericCellListView <SongPackCellView, SongPackCellFactory>
{
}
