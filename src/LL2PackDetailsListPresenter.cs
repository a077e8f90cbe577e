/*
 * List presenter whose rows are the songs of the store's selected pack.
 */
using System.Collections.Generic;

public class LL2PackDetailsListPresenter :
    ListPresenter<
        SongPackModel,
        LL2PackDetailsListView,
        SongModel,
        LL2PackDetailsCellView,
        LL2PackDetailsCellPresenter>
{
    protected override List<SongModel> ItemModelList
    {
        get
        {
            // Read from StoreModel on each access, not from this presenter's Model.
            return ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack.Songs;
        }
    }
}
