using System.Collections.Generic;
using System;

/// <summary>
/// Music Mall SongPack List Presenter
/// </summary>
public class StoreFreeListPresenter : ListPresenter<StoreModel, StoreFreeListView, SongModel, FreeSongCellView, FreeSongCellPresenter>
{
    /// <summary>the 'more free songs' button that shows up at the end of the list.</summary>
    private UIListButton m_moreFreeSongsCell;

    public override StoreModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>();
        }
    }

    protected override List<SongModel> ItemModelList
    {
        get
        {
            // The list holds only free songs the player does not own.
            return Model.FreeSongsNotOwned;
        }
    }

    /// <summary>
    /// Need to override this to insert an extra item at the end of the list (the 'more free songs' part)
    /// </summary>
    protected override void CreateList(List<SongModel> items)
    {
        // Any earlier extra cell is destroyed first, so rebuilding never leaves two of them.
        ClearMoreFreeSongsCell();
        // The extra cell is created before the song cells. NextAddItemPosition then keeps it last.
        m_moreFreeSongsCell = (UIListButton) m_view.ScrollList.CreateItem(m_view.MoreFreeSongsCellPrefab.gameObject);
        
        base.CreateList(items);
    }

    /// <summary>
    /// Must override this so that non-hidden songs dont get appended in front of the more songs button
    /// </summary>
    protected override int NextAddItemPosition
    {
        get
        {
            // Example: with 4 items plus the extra cell the base returns 5, and 4 inserts the song
            // before the button.
            return base.NextAddItemPosition - 1;
        }
    }
    
    protected override IComparer<SongModel> DefaultSort
    {
        get
        {
            return SortSongs.BY_SONG_TITLE;
        }
    }

    /// <summary>
    /// Overridden to also clear out the 'more free songs' button in addition to the normal cells.
    /// </summary>
    public override void ClearItems()
    {
        base.ClearItems();
        // The base only clears song cells, so the extra cell is removed separately.
        ClearMoreFreeSongsCell();
    }

    /// <summary>
    /// Called to clear the cell reference.
    /// </summary>
    private void ClearMoreFreeSongsCell()
    {
        if (m_moreFreeSongsCell != null)
        {
            // Destroy is deferred to the end of the frame, but the reference is nulled right away.
            UnityEngine.Object.Destroy(m_moreFreeSongsCell.gameObject);
            m_moreFreeSongsCell = null;
        }
    }
}
