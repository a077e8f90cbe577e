/*
 * Lists the songs of the store's selected pack, read from the store service on every access rather
 * than from the bound model.
 */
using System.Collections.Generic;
using LL;

public class DLPackDetailsListPresenter : ListPresenter<SongPackModel, DLPackDetailsListView, SongModel, DLPackDetailsCellView, DLPackDetailsCellPresenter>
{
    protected override List<SongModel> ItemModelList
    {
        get { return ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack.Songs; }
    }   
}
