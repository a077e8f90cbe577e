/*
 * List presenter for the paid store. Its items are StoreModel.SongPacks, shown as SongPackCellView
 * rows driven by SongPackCellPresenter, with release-date order as the default comparer.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePaidListPresenter : ListPresenter<StoreModel, StorePaidListView, SongPackModel, SongPackCellView, SongPackCellPresenter>
{
    public override StoreModel Model { get { return ServiceLocator.Get.GetService<StoreModel>(); } }
    
    protected override List <SongPackModel> ItemModelList {
        get { return ServiceLocator.Get.GetService<StoreModel>().SongPacks; }
    }
    
    protected override IComparer <SongPackModel> DefaultSort {
        get { return SortBySongPackReleaseDate.SORT; }
    }
}
