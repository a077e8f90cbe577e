using UnityEngine;


/// <summary>
/// Provides the main controller logic for the entire actual
/// Song Store screen. This contains the subviews for each
/// major song store tab, like the paid packs and the
/// store library. This class has to handle the show/hide
/// state of each of those subviews and the operation of 
/// the top-level navigation for sub views (tab buttons).
/// </summary>
public class StorePresenter : SongMgmtScreenPresenter<StoreModel, StoreView>
{
    public WhatAreGoldNotesPopupPresenter m_whatAreGoldNotesPopupPresenter;
    public MBPresenter m_goldNoteButtonBarPresenter;

    /* localized sort labels for the store tabs */
    public static string LS_SORT_TAB_BY_SONG = "TBButtonTitleSong";
    /// <summary>
    /// These are localization keys, not display text; LStr resolves them.
    /// </summary>
    public static string LS_SORT_TAB_BY_POPULARITY = "TBButtonTitlePopularity";
    public static string LS_SORT_TAB_BY_ARTIST = "TBButtonTitleArtist";
    public static string LS_SORT_TAB_BY_NAME = "TBButtonTitleName";
    public static string LS_SORT_TAB_BY_RELEASE_DATE = "TBButtonTitleReleaseDate";
    public static string LS_SORT_TAB_BY_DIFFICULTY = "TBButtonTitleDifficulty";

    /// <summary>
    /// These keys label the three tabs in ScreenGoSetup.
    /// </summary>
    private static string LS_FILTER_TAB_LIBRARY = "MSLibrary";
    private static string LS_FILTER_TAB_PAID = "MSPaid";
    private static string LS_FILTER_TAB_FREE = "MSFree";

    /// <summary> View layer filter tab colors. </summary>
    private static Color BUTTON_ENABLED_COLOR = Color.white;
    /// <summary>
    /// Same white at 40% alpha, so a disabled tab shows faded instead of recolored.
    /// </summary>
    private static Color BUTTON_DISABLED_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.4f);

    public override Place Place
    {
        get
        {
            return StoreScreen.PLACE;
        }
    }

    public override StoreModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>();
        }
    }

    protected override int ScreenPanelIndex
    {
        get
        {
            // This screen's slot in the base screen's panel list; other screens use other indexes.
            return ScreenMenuManager.PANEL_STORE;
        }
    }

    protected override bool DisplaysLogo
    {
        get
        {
            return false;
        }
    }

    // the current subview being presented
    private PresenterWithId m_activeSubviewPresenter;

    /// <summary>
    /// Sets up notification listeners.
    /// </summary>
    protected override void ScreenBind()
    {
        // Every listener added here is removed in ScreenUnbind with the same handler. Leaving one
        // out would keep this presenter alive after the screen closes.
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.OPEN_WHAT_ARE_GOLD_NOTES_POPUP, OnOpenWhatAreGoldNotesPopup);
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.SHOW_STORE_LIBRARY, OnShowStoreLibrary);
    }

    /// <summary>
    /// Sets up tab buttons.
    /// </summary>
    protected override void ScreenGoSetup()
    {
        // The tab labels are set before the tabs are disabled, so they read correctly even while
        // greyed out.
        m_view.GetSubviewTab(StoreSubViewType.LIBRARY).Text = LStr.Get(LS_FILTER_TAB_LIBRARY);
        m_view.GetSubviewTab(StoreSubViewType.PAID).Text = LStr.Get(LS_FILTER_TAB_PAID);
        m_view.GetSubviewTab(StoreSubViewType.FREE).Text = LStr.Get(LS_FILTER_TAB_FREE);

        // All tabs stay disabled until ScreenGoLoaded, so the user cannot switch to the library
        // before its data is loaded.
        EnableControl(m_view.GetSubviewTab(StoreSubViewType.LIBRARY), false);
        EnableControl(m_view.GetSubviewTab(StoreSubViewType.PAID), false);
        EnableControl(m_view.GetSubviewTab(StoreSubViewType.FREE), false);

        // select the paid filter tab, since the library subview is not loaded yet.
        m_view.UpdateSelectedFilterTab(StoreSubViewType.PAID);

        // make sure the nav rules for the booster pack notification button bar version
        // are properly set up for the song store screen
        MyGoldNotesModel myGoldNotesModel = ServiceLocator.Get.GetService<MyGoldNotesModel>();
        // Both nav flags are set before the button bar is bound and started, so it reads them in
        // Go.
        myGoldNotesModel.NavEnabledEarnFree = true;
        myGoldNotesModel.NavEnabledBuy = true;
        if (m_goldNoteButtonBarPresenter != null)
        {
            // Reset, then Bind, then Go, the same order used for subview presenters.
            m_goldNoteButtonBarPresenter.Reset();
            m_goldNoteButtonBarPresenter.Bind();
            m_goldNoteButtonBarPresenter.Go();
        }

        // update the model to make the default subview the paid subview
        if (Model.ActiveSubview == StoreSubViewType.UNSET)
        {
            // UNSET only occurs before the first visit. A stored choice from an earlier visit is
            // kept.
            Model.ActiveSubview = StoreSubViewType.PAID;
        }

        // show the default subview until the library subview is loaded
        ShowSubview(Model.ActiveSubview);
    }

    /// <summary>
    /// When the library subview is laoded, enable the tab buttons.
    /// </summary>
    protected override void ScreenGoLoaded()
    {
        // This mirrors ScreenGoSetup and undoes the disabling done there.
        EnableControl(m_view.GetSubviewTab(StoreSubViewType.LIBRARY), true);
        EnableControl(m_view.GetSubviewTab(StoreSubViewType.PAID), true);
        EnableControl(m_view.GetSubviewTab(StoreSubViewType.FREE), true);

        // Now show the library filter tab button since we have the full subview list of filters.
        m_view.UpdateSelectedFilterTab(Model.ActiveSubview);

        // now that the subview button is re-enabled, we can bind to it's click to listen for events
        BindSubviewTabs();
    }

    /// <summary>
    /// Removes notification listeners, clears the active subview presenter and any
    /// other listeners.
    /// </summary>
    protected override void ScreenUnbind()
    {
        if(m_goldNoteButtonBarPresenter != null)
        {
            // The button bar is optional in the inspector, hence the null check, as in
            // ScreenGoSetup.
            m_goldNoteButtonBarPresenter.Unbind();
        }

        // The subview is unbound before the tab delegates are cleared. Both end up released either
        // way.
        ClearActiveSubview();
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.OPEN_WHAT_ARE_GOLD_NOTES_POPUP, OnOpenWhatAreGoldNotesPopup);
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.SHOW_STORE_LIBRARY, OnShowStoreLibrary);
        UnbindSubviewTabs();
    }
        
    /// <summary>
    /// Called to open the What Are Gold Notes Popup from Navigation events.
    /// </summary>
    /// <param name="n">A reference to the Notification that was triggered.</param>
    private void OnOpenWhatAreGoldNotesPopup(Notification n)
    {
        // No model is passed; the popup opens with null.
        this.m_whatAreGoldNotesPopupPresenter.Open(null);
    }

    #region Subview Tab Logic

    /// <summary>
    /// Delegates are set so the user can click these buttons to change subviews
    /// </summary>
    private void BindSubviewTabs()
    {
        // Each tab gets its own handler. UnbindSubviewTabs clears all three by passing null.
        m_view.GetSubviewTab(StoreSubViewType.LIBRARY).SetValueChangedDelegate(OnSubviewLibraryTabClicked);
        m_view.GetSubviewTab(StoreSubViewType.PAID).SetValueChangedDelegate(OnSubviewPaidTabClicked);
        m_view.GetSubviewTab(StoreSubViewType.FREE).SetValueChangedDelegate(OnSubviewFreeTabClicked);
    }

    /// <summary>
    /// Unbind tabs.
    /// </summary>
    private void UnbindSubviewTabs()
    {
        m_view.GetSubviewTab(StoreSubViewType.LIBRARY).SetValueChangedDelegate(null);
        m_view.GetSubviewTab(StoreSubViewType.PAID).SetValueChangedDelegate(null);
        m_view.GetSubviewTab(StoreSubViewType.FREE).SetValueChangedDelegate(null);
    }

    /// <summary>
    /// These event callbacks just call ShowSubview with the appropriate StoreSubViewType parameter enum which is used to determine
    /// what kind of subview gets presented (library, paid, free).
    /// </summary>
    /// <param name="o"></param>
    private void OnSubviewLibraryTabClicked(IUIObject o)
    {
        ShowSubview(StoreSubViewType.LIBRARY);
    }

    /// <summary>
    /// Called when the Store Library needs to be shown.
    /// </summary>
    /// <param name="n">A reference to the Notificaton that was triggered.</param>
    private void OnShowStoreLibrary(Notification n)
    {
        // External requests go through ShowSubview too, so the tab highlight and the model stay in
        // sync with clicks.
        ShowSubview(StoreSubViewType.LIBRARY);
    }

    private void OnSubviewPaidTabClicked(IUIObject o)
    {
        ShowSubview(StoreSubViewType.PAID);
    }

    private void OnSubviewFreeTabClicked(IUIObject o)
    {
        ShowSubview(StoreSubViewType.FREE);
    }

    /// <summary>
    /// This is the primary function that shows subviews. Given a type ENUM (like StoreSubViewType.PAID), this 
    /// function will create the appropriate kind of subview and install that as the active subview by creating the 
    /// appropriate view and calling ChangeSubviewPresenter with the subview's presenter
    /// </summary>
    /// <param name="subviewType">The type of subview to show</param>
    private void ShowSubview(StoreSubViewType subviewType)
    {
        // The tab highlight is updated before the presenter swap, even when the swap is skipped
        // because the Id matches.
        m_view.UpdateSelectedFilterTab(subviewType);

        // this line records the active subview in the model so that the next time we
        // create the store screen it will show the active subview correctly
        Model.ActiveSubview = subviewType;

        // switch on type; anything other than free or library shows the paid view
        switch (subviewType)
        {
        case StoreSubViewType.FREE:
            // The New...View calls reset the shared view instance before its presenter is taken.
            // The cast returns null if that presenter is not a PresenterWithId.
            ChangeSubviewPresenter(m_view.NewStoreFreeView().Presenter as PresenterWithId);
            break;

        case StoreSubViewType.LIBRARY:
            ChangeSubviewPresenter(m_view.NewStoreLibraryView().Presenter as PresenterWithId);
            break;

        default:
            ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
            break;
        }
         
    }

    /// <summary>
    /// Clears the old subview presenter and binds and sets up a new one.
    /// </summary>
    /// <param name="p">A reference to the new presenter to pass in.</param>
    private void ChangeSubviewPresenter(PresenterWithId p)
    {
        // The match is by Id, not by reference. Re-selecting the active tab keeps the running
        // presenter bound.
        if (m_activeSubviewPresenter != null && m_activeSubviewPresenter.Id == p.Id)
        {
            // both subviews are the same. no need to do anything
            return;
        }
        // The old presenter is unbound before the new one is stored, so only one subview listens
        // at a time.
        ClearActiveSubview();
        
        // now set up the new subview
        m_activeSubviewPresenter = p;
        // The order is Reset, Bind, Go. Go relies on the bindings made in Bind.
        p.Reset();
        p.Bind();
        p.Go();
    }

    /// <summary>
    /// Call unbind on the current active subview and set the active subview var to null for the next.
    /// </summary>
    private void ClearActiveSubview()
    {
        if (m_activeSubviewPresenter != null)
        {
            // The field is nulled after Unbind, so a second call does nothing.
            m_activeSubviewPresenter.Unbind();
            m_activeSubviewPresenter = null;
        }
    }

    #endregion Subview Tab Logic

    /// <summary>
    /// Sets the sprite and label color on the given toggle controller.
    /// </summary>
    /// <param name="c">The Autosprite controller.</param>
    /// <param name="tf">If enabled, true. Otherwise, false.</param>
    public static void EnableControl(AutoSpriteControlBase c, bool tf)
    {
        // The flag blocks input and the color gives the visual cue; both are always set together.
        c.controlIsEnabled = tf;
        c.SetColor(tf ? BUTTON_ENABLED_COLOR : BUTTON_DISABLED_COLOR);
    }
}
