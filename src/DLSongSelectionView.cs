/*
 * Gives the selection presenter the list view assigned to this screen.
 */
using UnityEngine;

public class DLSongSelectionView : SongMgmtScreenViewBase
{
	public SongSelectionListView m_listView = null;

	public SongSelectionListView SongSelectionListView
	{
		get {return m_listView;}
	}
}
