/*
 * Lists every entry of GenreModel.GENRES as genre cells, with the shared StoreModel service as its
 * model.
 */
using System.Collections.Generic;

public class LL2SongStoreGenreListPresenter : ListPresenter<StoreModel, LL2SongStoreGenreListView, GenreModel, LL2SongStoreGenreCellView, LL2SongStoreGenreCellPresenter>
{
    /// <summary>
    /// Override the presenter Model object here.
    /// </summary>
    public override StoreModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>();
        }
    }

    protected override List<GenreModel> ItemModelList
    {
        get
        {
            // A fresh copy is built on each read, so the list never holds the static genre
            // collection itself.
            return new List<GenreModel>(GenreModel.GENRES);
        } 
    }
}
