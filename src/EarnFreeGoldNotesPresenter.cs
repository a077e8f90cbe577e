/// <summary>
/// Runs the earn-free-gold-notes screen. It fills the header and two offer panels with localized
/// text and fixed reward amounts. It wires each panel's offer button: one to the Tapjoy offer wall
/// and one to the refer-a-friend screen.
/// </summary>
public class EarnFreeGoldNotesPresenter : SongMgmtScreenPresenter<DefaultModel, EarnFreeGoldNotesView>
{

    /// <summary>
    /// Localization keys for the header and for each offer panel's header and description.
    /// </summary>
    private static string LS_HEADER = "EFEarnFreeGoldNotesHeader";

    private static string LS_TJ_HEADER = "EFTapJoyOffersHeader";
    private static string LS_TJ_DESC = "EFTapJoyOffersDescription";

    private static string LS_REFER_HEADER = "EFReferAFriendHeader";
    private static string LS_REFER_MSG = "EFReferAFriendDescription";

    #region PagePresenterBase

    public override Place Place {
        get {
            return EarnFreeGoldNotesScreen.PLACE;
        }
    }

    #endregion
    #region BasicScreenPresenter

    protected override void ScreenGoSetup() {
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
    }

    protected override void ScreenGoLoaded() {
        // because we go to To the gold notes tab
        MyGoldNotesModel mgnm = ServiceLocator.Get.GetService<MyGoldNotesModel>();
        // Sets the shared gold notes model's navigation flags, turning the earn-free entry off and
        // the buy entry on.
        mgnm.NavEnabledEarnFree = false;
        mgnm.NavEnabledBuy = true;
        
        m_view.NotesForAppsOfferPanelView.HeaderLabel.Text = LStr.Get(LS_TJ_HEADER);
        // Reward amounts are fixed English strings, not looked up through LStr like the other
        // texts.
        m_view.NotesForAppsOfferPanelView.OfferLabel.Text = "100 FREE GOLD NOTES";
        m_view.NotesForAppsOfferPanelView.MessageLabel.Text = LStr.Get(LS_TJ_DESC);

        m_view.ReferAFriendOfferPanelView.HeaderLabel.Text = LStr.Get(LS_REFER_HEADER);
        m_view.ReferAFriendOfferPanelView.OfferLabel.Text = "20 FREE GOLD NOTES";
        m_view.ReferAFriendOfferPanelView.MessageLabel.Text = LStr.Get(LS_REFER_MSG);
    }

    protected override void ScreenBind()
    {
        // Each handler is removed in ScreenUnbind by setting null, keeping bind and unbind paired.
        m_view.NotesForAppsOfferPanelView.OfferButton.SetValueChangedDelegate( OnNotesForAppsOfferClicked );
        m_view.ReferAFriendOfferPanelView.OfferButton.SetValueChangedDelegate( OnReferAFriendClicked );
    }

    protected override void ScreenUnbind()
    {
        m_view.NotesForAppsOfferPanelView.OfferButton.SetValueChangedDelegate( null );
        m_view.ReferAFriendOfferPanelView.OfferButton.SetValueChangedDelegate( null );
    }

    protected override int ScreenPanelIndex {
        get {
            return ScreenMenuManager.PANEL_EARN_FREE_GOLD_NOTES;
        }
    }

    protected override bool DisplaysLogo {
        get { return false; }
    }

    #endregion

    private void OnNotesForAppsOfferClicked(IUIObject o)
    {
        OpenTapjoyOfferWall();
    }

    private void OpenTapjoyOfferWall()
    {
        // The offer wall is shown by the Tapjoy facade fetched from the service locator.
        ServiceLocator.Get.GetService<TapjoyFacade>().ShowOffers();
    }

    private void OnReferAFriendClicked(IUIObject o) { 
        GoToPlace(ReferAFriendScreen.PLACE);
    }
}
