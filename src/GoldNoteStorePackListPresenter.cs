/*
 * List presenter for the store's packs; it reads the item list from the GoldNoteStoreModel service
 * each time the property is accessed.
 */
using System.Collections.Generic;

public class GoldNoteStorePackListPresenter :
    ListPresenter<GoldNoteStoreModel, GoldNoteStorePackListView, GoldNotePackModel, GoldNotePackCellView, GoldNotePackCellPresenter>
{
    protected override List<GoldNotePackModel> ItemModelList
    {
        get { return ServiceLocator.Get.GetService<GoldNoteStoreModel>().GoldNotePacks; }
    }
}
