/*
 * Drives the paid song pack store subview: four radio buttons re-sort the pack list, and a genre
 * button opens a genre list whose choice filters it. The list is a DLSongStoreListPresenter
 * reached through the view and cast on each use. Genre state lives in m_genreListPresenter, which
 * is non-null exactly while the genre list is open. Binding resets and starts the purchase dialog
 * sequence and listens for genre filter notifications; unbinding clears the filter and removes
 * delegates and that listener.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLSongPackStorePresenter : StoreSubviewPresenter<StoreModel, DLSongPackStoreView, SongPackModel, SongPackCellView, SongPackCellPresenter>
{
    /// <summary>
    /// Static and returned by Id.
    /// </summary>
    public static string ID = "store_paid";
    public PurchaseSongPackDialogSequencePresenter m_purchaseSongPackDialogSequencePresenter;

    /// <summary>
    /// Set in SubviewGo and nulled in SubviewUnbind; UpdateRadioText iterates it, so it only works
    /// between those calls.
    /// </summary>
    private UIRadioBtn[] m_filterButtons;
    private SongStoreGenreListPresenter m_genreListPresenter;

    public override string Id
    {
        get { return ID; }
    }

    public override StoreModel Model
    {
        get { return ServiceLocator.Get.GetService<StoreModel>(); }
    }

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

        m_filterButtons = new UIRadioBtn[] { m_view.HotButton, m_view.NewButton, m_view.NameButton, m_view.FreeButton };

        // When no sort button is on, New is switched on, matching the list's default release date
        // sort.
        if (!m_view.HotButton.Value && !m_view.NewButton.Value && !m_view.NameButton.Value && !m_view.FreeButton.Value)
        {
            m_view.NewButton.Value = true;
        }

        m_view.GenreButton.Text = "Genre";
        m_view.GenreButton.SetValueChangedDelegate(OnGenreButtonClicked);

        // Each Go starts with the genre list hidden and any earlier genre presenter unbound.
        CloseGenreList();
    }

    protected override void SubviewGoWithModel()
    {
    }

    protected override void SubviewBind()
    {
        // Reset, Bind and Go run in that order every time this subview binds.
        m_purchaseSongPackDialogSequencePresenter.Reset();
        m_purchaseSongPackDialogSequencePresenter.Bind();
        m_purchaseSongPackDialogSequencePresenter.Go();

        NotificationBus.Get.RegisterListener(GenreNotifications.FILTER, OnFilterByGenre);
    }

    protected override void SubviewUnbind()
    {
        // Clearing the filter also puts the button text back to Genre.
        ClearGenreFilter();
        m_purchaseSongPackDialogSequencePresenter.Unbind();

        m_view.HotButton.SetValueChangedDelegate(null);
        m_view.NewButton.SetValueChangedDelegate(null);
        m_view.NameButton.SetValueChangedDelegate(null);
        m_view.FreeButton.SetValueChangedDelegate(null);

        m_view.ListView.Presenter.Unbind();

        NotificationBus.Get.RemoveListener(GenreNotifications.FILTER, OnFilterByGenre);

        m_filterButtons = null;
    }

    protected override List<SongPackModel> ItemModelList
    {
        get { return ServiceLocator.Get.GetService<StoreModel>().SongPacks; }
    }
    
    private void OnHotButtonClicked(IUIObject o)
    {
        (m_view.ListView.Presenter as DLSongStoreListPresenter).SortList(SortBySongPackPopularity.SORT);
        UpdateRadioText();
    }

    private void OnFreeButtonClicked(IUIObject o)
    {
        (m_view.ListView.Presenter as DLSongStoreListPresenter).SortList(SortBySongPackPopularity.SORT);
        UpdateRadioText();
    }

    private void OnNewButtonClicked(IUIObject o)
    {
        (m_view.ListView.Presenter as DLSongStoreListPresenter).SortList(SortBySongPackReleaseDate.SORT);
        UpdateRadioText();
    }

    private void OnNameButtonClicked(IUIObject o)
    {
        (m_view.ListView.Presenter as DLSongStoreListPresenter).SortList(SortBySongPackName.SORT);
        UpdateRadioText();
    }
    
    private void OnGenreButtonClicked(IUIObject o)
    {
        // A click on an open list clears any genre filter as well as closing it.
        if (IsGenreListOpen)
        {
            ClearGenreFilter();
            CloseGenreList();
        }
        else
        {
            OpenGenreList();
        }
    }
        
    private void UpdateRadioText()
    {
        // Each button whose Value is true is tinted blue, every other one white.
        foreach (UIRadioBtn button in m_filterButtons)
        {
            if (button.Value)
            {
                button.spriteText.SetColor(DLGUIColors.GUI_BLUE);
            }
            else
            {
                button.spriteText.SetColor(Color.white);
            }
        }
    }

    private bool IsGenreListOpen
    {
        get { return m_genreListPresenter != null; }
    }
    
    private void OpenGenreList()
    {
        if (IsGenreListOpen)
        {
            CloseGenreList();
        }

        // The button reads Clear when a filter is active, since the next click clears it, and
        // Close otherwise.
        if ((m_view.ListView.Presenter as DLSongStoreListPresenter).ActiveFilter != null)
        {
            m_view.GenreButton.Text = "Clear";
        }
        else
        {
            m_view.GenreButton.Text = "Close";
        }

        // The presenter is taken from the view on each open and its object activated before GoWith
        // passes the store model.
        m_genreListPresenter = m_view.GenreListView.Presenter as SongStoreGenreListPresenter;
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
        
        // The view object is hidden even when no presenter was open.
        m_view.GenreListView.gameObject.SetActiveRecursively(false);
    }
    
    private void ClearGenreFilter()
    {
        m_view.GenreButton.Text = "Genre";
        (m_view.ListView.Presenter as DLSongStoreListPresenter).ClearFilter();
    }

    private void OnFilterByGenre(Notification n)
    {
        // Choosing a genre closes the list, filters by that genre's song pack filter and shows the
        // genre name on the button.
        CloseGenreList();
        GenreModel model = n.Body as GenreModel;
        Filter<SongPackModel> filter = model.AsSongPackFilter();
        (m_view.ListView.Presenter as DLSongStoreListPresenter).FilterList(filter);
        m_view.GenreButton.Text = model.GenreName;        
    }
}
