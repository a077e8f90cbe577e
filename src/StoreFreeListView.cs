using UnityEngine;

/// <summary>
/// Extension of the GenericCellist view for music store song packs.
/// </summary>
public class StoreFreeListView : GenericCellListView<FreeSongCellView, FreeSongCellFactory>
{
    public UIListButton m_moreFreeSongsCellPrefab;

    public UIListButton MoreFreeSongsCellPrefab
    {
        get
        {
            return m_moreFreeSongsCellPrefab;
        }
    }
}
