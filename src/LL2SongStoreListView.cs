using UnityEngine;

/// <summary>
/// Encapsulates all view code associated with the scrolling mesh that is store.
/// </summary>
public class LL2SongStoreListView : GenericCellListView<LL2SongStoreCellView, LL2SongStoreCellFactory>
{
    /// <summary>
    /// Factory for creating the ad cell of the list
    /// </summary>
    public LL2FullCellAdCellFactory m_fullCellAdCellFactory;

    /// <summary>
    /// Factory used to create the banner ad cell of the list.
    /// </summary>
    public LL2FullCellAdCellFactory FullCellAdCellFactory
    {
        get
        {
            return m_fullCellAdCellFactory;
        }
    }
}
