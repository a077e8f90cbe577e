/*
 * Lists the store's song packs, sorted by release date by default and leaving out packs already
 * owned.
 */
using System.Collections.Generic;

public class DLSongStoreListPresenter : ListPresenter<StoreModel, DLSongStoreListView, SongPackModel, DLSongStoreCellView, DLSongStoreCellPresenter>
{
    public override StoreModel Model
    {
        get { return ServiceLocator.Get.GetService<StoreModel>(); }
    }
    
    protected override List<SongPackModel> ItemModelList
    {
        get
        {
            // Works on a copy so removing owned packs leaves the store model's list intact;
            // walking backwards keeps indices valid after each RemoveAt.
            List<SongPackModel> songPacks = new List<SongPackModel>(ServiceLocator.Get.GetService<StoreModel>().SongPacks);
            
            for (int i = songPacks.Count - 1; i >= 0; i--)
            {
                if (songPacks[i].IsOwned)
                {
                    songPacks.RemoveAt(i);
                }
            }
            
            return songPacks;
        }
    }

    protected override IComparer<SongPackModel> DefaultSort
    {
        get { return SortBySongPackReleaseDate.SORT; }
    }
}
