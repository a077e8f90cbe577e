using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Encapsulates all the business logic for the scrolling mesh that is the song pack store.
/// </summary>
public class LL2SongStoreListPresenter : ListPresenter<StoreModel, LL2SongStoreListView, SongPackModel, LL2SongStoreCellView, LL2SongStoreCellPresenter>
{
    /// <summary>
    /// Ad cell for the mesh
    /// </summary>
    private LL2FullCellAdCellView m_adCell;

    /// <summary>
    /// To make the song pack list view have differences for the free list.
    /// </summary>
    private bool m_FreeList;
    public bool FreeList
    {
        get { return m_FreeList; }
        set { m_FreeList = value; }
    }

    public override StoreModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>();
        }
    }

    protected override List<SongPackModel> ItemModelList
    {
        get
        {
            // A copy, so removals never touch StoreModel.SongPacks.
            List<SongPackModel> myList = new List<SongPackModel>(ServiceLocator.Get.GetService<StoreModel>().SongPacks);

            // Walks backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = myList.Count-1; i>= 0; i--)
            {
                // Owned packs are always hidden; when FreeList is set, paid packs are hidden too.
                if (myList[i].IsOwned == true)
                {
                    myList.RemoveAt(i);
                    continue;
                }

               

                if ((FreeList == true && myList[i].IsFree == false))
                {
                    myList.RemoveAt(i);
                    continue;
                }
            }    

            return myList;
        }
    }

    protected override IComparer<SongPackModel> DefaultSort
    {
        get
        {
            return SortBySongPackReleaseDate.SORT;
        }
    }

    protected override void CreateList(List<SongPackModel> items)
    {
        // Any old ad cell is released before the rebuild, so at most one stays bound.
        ClearAdCell();

        base.CreateList(items);
    }

    public override void ClearItems()
    {
        base.ClearItems();

        ClearAdCell();
    }

    private void ClearAdCell()
    {
        if (m_adCell != null)
        {
            // The presenter is unbound before the reference is dropped, which removes its banner
            // listener.
            m_adCell.Presenter.Unbind();
            m_adCell = null;
        }
    }
}
