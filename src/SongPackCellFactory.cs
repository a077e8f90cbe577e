/*
 * Produces SongPackCellView cells for the paid song-pack list view.
 */
using UnityEngine;

public class SongPackCellFactory : GenericCellViewFactory<SongPackCellView> { }
