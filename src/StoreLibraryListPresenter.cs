/*
 * Supplies the store library list. The StoreModel comes from the service locator, and its
 * StoreLibrarySongs list is logged with its count and passed to the base list presenter. The list
 * is sorted by song title by default.
 */
using System.Collections.Generic;

/// <summary>
/// Music Mall SongPack List Presenter
/// </summary>
public class StoreLibraryListPresenter : ListPresenter<StoreModel, StoreLibraryListView, SongModel, LibrarySongCellView, LibrarySongCellPresenter>
{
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
            UnityEngine.Debug.Log("[" + UnityEngine.Time.time + "] - " + GetType() + "::ItemModelList.  Songs found - " + ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs.Count);

            return ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs;
        }
    }

    protected override IComparer<SongModel> DefaultSort
    {
        get
        {
            return SortSongs.BY_SONG_TITLE;
        }
    }
}
