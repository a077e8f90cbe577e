/*
 * Drives the paid song pack store subview. Four radio buttons (Hot, New, Artists, Free) choose a
 * sort order and whether the list holds only free packs, and a Genre button toggles a genre list
 * used to filter the packs. The pack list is the LL2SongStoreListPresenter behind the view's list
 * view, reached by a cast on each use. An open genre list is marked by a non-null
 * m_genreListPresenter. A chosen genre arrives as a GenreNotifications.FILTER notification, which
 * closes the list, applies the filter and shows the genre name on the button. Binding shows the
 * buttons and starts the purchase dialogs; unbinding hides them and clears any filter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a store view that allows the user to purchase song packs.
/// </summary>
public class LL2SongStorePresenter : StoreSubviewPresenter<StoreModel, LL2SongStoreView, SongPackModel, SongPackCellView, SongPackCellPresenter>
{
    /// <summary>
    /// Presenter for the song pack purchase dialogs.
    /// </summary>
    public PurchaseSongPackDialogSequencePresenter m_purchaseSongPackDialogSequencePresenter;

    /// <summary>
    /// Presenter of the genre list while it is open.
    /// </summary>
    private LL2SongStoreGenreListPresenter m_genreListPresenter;

    /// <summary>
    /// The unique identifier for this presenter
    /// </summary>
    public static new string ID = "store_paid";
    public override string Id
    {
        get
        {
            return ID;
        }
    }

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


    // Following are abstract methods to be overridden

    /// <summary>
    /// Sets up things to be ready to run.
    /// </summary>
    protected override void SubviewGo()
    {
        m_view.HotButton.Text = "Hot";
        m_view.HotButton.SetValueChangedDelegate(OnHotButtonClicked);
        m_view.NewButton.Text = "New";
        m_view.NewButton.SetValueChangedDelegate(OnNewButtonClicked);
        m_view.NameButton.Text = "Artists";
        m_view.NameButton.SetValueChangedDelegate(OnNameButtonClicked);
        m_view.FreeButton.Text = "Free";
        m_view.FreeButton.SetValueChangedDelegate(OnFreeButtonClicked);

        // When none of the four radio buttons is on, New is turned on as the default choice.
        if (m_view.HotButton.Value == false && m_view.NewButton.Value == false && m_view.NameButton.Value == false && m_view.FreeButton.Value == false)
        {
            m_view.NewButton.Value = true;
        }

        m_view.GenreButton.Text = "Genre";
        m_view.GenreButton.SetValueChangedDelegate(OnGenreButtonClicked);
        // Make sure the list view is free of items
        CloseGenreList();
    }

    /// <summary>
    /// Shared pattern of the four sort handlers: if the FreeList flag must change, it is flipped
    /// and the list presenter is Reset and run again with Go, so its ItemModelList is rebuilt
    /// (owned packs dropped and, with FreeList on, non-free ones too); the list is then sorted with
    /// the button's comparer. Hot turns FreeList off and sorts by popularity.
    /// </summary>
    private void OnHotButtonClicked(IUIObject o)
    {
        if (((m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList == true))
        {
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList = false;
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Reset();
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Go();
        }

        (m_view.ListView.Presenter as LL2SongStoreListPresenter).SortList(SortBySongPackPopularity.SORT);
    }

    /// <summary>
    /// Free turns FreeList on, so only unowned free packs remain, and sorts them by name.
    /// </summary>
    private void OnFreeButtonClicked(IUIObject o)
    {
        if ((m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList == false)
        {
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList = true;
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Reset();
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Go();
        }

        (m_view.ListView.Presenter as LL2SongStoreListPresenter).SortList(SortBySongPackName.SORT);
    }

    /// <summary>
    /// New turns FreeList off and sorts by release date, the same comparer the list presenter uses
    /// as its default sort.
    /// </summary>
    private void OnNewButtonClicked(IUIObject o)
    {
       if ((m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList == true)
       {
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList = false;
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Reset();
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Go();
        }
        (m_view.ListView.Presenter as LL2SongStoreListPresenter).SortList(SortBySongPackReleaseDate.SORT);
    }

    /// <summary>
    /// Closing the genre list through this button also clears any active genre filter, so a second
    /// click always returns to the unfiltered list.
    /// </summary>
    private void OnGenreButtonClicked(IUIObject o)
    {
        if (IsGenreListOpen)
        {
            // Clear the filter and close the list
            ClearGenreFilter();
            // Close the genre list
            CloseGenreList();
        }
        else
        {
            // Open the genre list
            OpenGenreList();
        }
    }

    /// <summary>
    /// A non-null m_genreListPresenter is the only record that the genre list is open;
    /// OpenGenreList sets it and CloseGenreList clears it.
    /// </summary>
    private bool IsGenreListOpen
    {
        get
        {
          return m_genreListPresenter != null;
        }
    }

    private void OpenGenreList()
    {
        if (IsGenreListOpen)
        {
            CloseGenreList();
        }

        // While the list is open, a second click clears the filter, so the label reads "Clear"
        // when a filter is active and "Close" otherwise.
        if ((m_view.ListView.Presenter as LL2SongStoreListPresenter).ActiveFilter != null)
        {
            m_view.GenreButton.Text = "Clear";

        }
        else
        {
            m_view.GenreButton.Text = "Close";
        }

        // Activate the genre list
        m_genreListPresenter = m_view.GenreListView.Presenter as LL2SongStoreGenreListPresenter;
        m_genreListPresenter.gameObject.SetActiveRecursively(true);
        m_genreListPresenter.GoWith(Model);
    }

    private void CloseGenreList()
    {
        if (m_genreListPresenter != null)
        {
            m_genreListPresenter.Unbind();
            m_genreListPresenter = null;
        }

        // Deactivation runs even when no genre list was open, which lets SubviewGo call this just
        // to hide the genre list view.
        m_view.GenreListView.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Artists turns FreeList off and sorts by pack name.
    /// </summary>
    private void OnNameButtonClicked(IUIObject o)
    {
        if ((m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList == true)
        {
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).FreeList = false;
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Reset();
            (m_view.ListView.Presenter as LL2SongStoreListPresenter).Go();
        }
        (m_view.ListView.Presenter as LL2SongStoreListPresenter).SortList(SortBySongPackName.SORT);
    }

    /// <summary>
    /// Sets up for things that can run w/o the model.
    /// </summary>
    protected override void SubviewGoWithModel()
    {
    }

    /// <summary>
    /// Sets up things to be ready to run.
    /// </summary>
    protected override void SubviewBind()
    {
        // The purchase dialog sequence is reset, bound and started on each bind, and unbound in
        // SubviewUnbind.
        m_purchaseSongPackDialogSequencePresenter.Reset();
        m_purchaseSongPackDialogSequencePresenter.Bind();
        m_purchaseSongPackDialogSequencePresenter.Go();

        m_view.HotButton.Hide(false);
        m_view.NewButton.Hide(false);
        m_view.NameButton.Hide(false);
        m_view.FreeButton.Hide(false);
        m_view.GenreButton.Hide(false);


        // Genre choices reach this presenter as GenreNotifications.FILTER notifications whose body
        // is the chosen GenreModel.
        NotificationBus.Get.RegisterListener<GenreNotifications>(GenreNotifications.FILTER, OnFilterByGenre);
    }

    /// <summary>
    /// Pulls things down when unbinding happens.
    /// </summary>
    protected override void SubviewUnbind()
    {
        // The filter is cleared and the genre list closed first, so no genre filter or open genre
        // list outlasts the subview.
        ClearGenreFilter();
        // Close the genre chooser if open
        CloseGenreList();

        m_purchaseSongPackDialogSequencePresenter.Unbind();
        m_view.HotButton.SetValueChangedDelegate(null);
        m_view.NewButton.SetValueChangedDelegate(null);
        m_view.NameButton.SetValueChangedDelegate(null);
        m_view.FreeButton.SetValueChangedDelegate(null);
        m_view.HotButton.Hide(true);
        m_view.NewButton.Hide(true);
        m_view.NameButton.Hide(true);
        m_view.FreeButton.Hide(true);
        m_view.GenreButton.Hide(true);

        m_view.ListView.Presenter.Unbind();
        NotificationBus.Get.RemoveListener<GenreNotifications>(GenreNotifications.FILTER, OnFilterByGenre);
    }

    /// <summary>
    /// The song packs of the store.
    /// </summary>
    protected override List<SongPackModel> ItemModelList
    {
        get
        {
            // No copy is made here, unlike the filtered copy built by LL2SongStoreListPresenter's
            // ItemModelList.
            return ServiceLocator.Get.GetService<StoreModel>().SongPacks;
        }
    }

    // Filtering by genre
    private void ClearGenreFilter()
    {
        // Used both when the open genre list is toggled closed and on unbind, restoring the
        // "Genre" label along with the unfiltered list.
        m_view.GenreButton.Text = "Genre";
        (m_view.ListView.Presenter as LL2SongStoreListPresenter).ClearFilter();
    }

    private void OnFilterByGenre(Notification n)
    {
        // Closes the genre list, turns the chosen genre into a song pack filter for the list, and
        // shows its name on the button; a genre named Rock sets the label to "Rock".
        CloseGenreList();
        GenreModel model = n.Body as GenreModel;

        Filter<SongPackModel> filter = model.AsSongPackFilter();
        (m_view.ListView.Presenter as LL2SongStoreListPresenter).FilterList(filter);
        m_view.GenreButton.Text = model.GenreName;
    }
}
