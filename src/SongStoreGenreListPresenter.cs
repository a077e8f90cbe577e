using System.Collections.Generic;

/// <summary>
/// Music Mall SongPack Genre List Presenter
/// </summary>
public class SongStoreGenreListPresenter : ListPresenter<StoreModel, SongStoreGenreListView, GenreModel, 
    SongStoreGenreCellView, SongStoreGenreCellPresenter>
{
    public override StoreModel Model
    {
        get
        {
            // The store model is fetched from the service locator on every read, so the list
            // always uses the registered instance.
            return ServiceLocator.Get.GetService<StoreModel>(); 
        }
    }

    /// <summary>
    /// Gets a copy of the song store's item model list. Note: A copy must be made for 
    /// filtering and/or sorting.
    /// </summary>
    protected override List<GenreModel> ItemModelList
    {
        get
        {
            // A new list is returned each time, so sorting or filtering never changes the shared
            // GENRES collection.
            return new List<GenreModel>(GenreModel.GENRES);
        }
    }
}
