/*
 * Holds the store's two tab buttons and one reused instance of each subview.
 */
using UnityEngine;

public class DLSongStoreView : SongMgmtScreenViewBase
{
	public DLLibraryStoreView m_libraryView;
	public DLSongPackStoreView m_storePaidView;	
	
	public LLRadioButtonPlacement m_songPacksTab;
	public LLRadioButtonPlacement m_songLibraryTab;

	/// <summary>
	/// Returns the same assigned view on each call after resetting it, rather than creating a new
	/// one.
	/// </summary>
	public DLSongPackStoreView NewStorePaidView()
	{
		m_storePaidView.Reset();
		return m_storePaidView;
	}
	
	public DLLibraryStoreView NewLibraryView()
	{
		m_libraryView.Reset();
		return m_libraryView;
	}
	
	public UIRadioBtn SongPacksTab
	{
		get {return m_songPacksTab.ManagedObject;}
	}
	
	public UIRadioBtn SongLibraryTab
	{
		get {return m_songLibraryTab.ManagedObject;}
	}
}
