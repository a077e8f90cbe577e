/*
 * Runs the career hub screen. Setup puts a title on the shared player info bar and fills five
 * button labels from localized strings. Bind attaches a handler to each button, and unbind
 * detaches them again. Every handler navigates with GoToPlace. The song store handler first
 * switches the store model to its paid subview. The dressing room and avatar handlers navigate
 * only when an AvatarModel object can be found.
 */
using UnityEngine;

public class CareerPresenter : SongMgmtScreenPresenter<DefaultModel, CareerView> {
    private const string LS_TITLE = "CRTitle";
    private const string LS_BTN_START_PERFORMANCE = "CRStartPerformance";
    private const string LS_BTN_ITEM_STORE = "CRItemStore";
    private const string LS_BTN_SONG_STORE = "CRSongStore";
    private const string LS_BTN_HIGH_SCORES = "CRHighScores";
    private const string LS_BTN_AVATAR = "CRCustomAvatar";

    public LL2PlayerInfoPresenter m_playerInfoBar;

    //override properties
    public override Place Place { get { return CareerScreen.PLACE; } }

    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_CAREER; } }

    //lol2 no logo
    protected override bool DisplaysLogo { get { return false; } }

    protected override void ScreenGoSetup() {
        // LL2PlayerInfoModel is a shared service, so setting ScreenTitle replaces whatever title
        // the previous screen left there; GoWith then shows it on this screen's bar.
        LL2PlayerInfoModel info = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        info.ScreenTitle = LStr.Get(LS_TITLE);
        m_playerInfoBar.GoWith(info);
        m_view.SinglePlayerButton.Text = LStr.Get(LS_BTN_START_PERFORMANCE);
        m_view.DressingRoomButton.Text = LStr.Get(LS_BTN_ITEM_STORE);
        m_view.StoreButton.Text = LStr.Get(LS_BTN_SONG_STORE);
        m_view.HighScoresButton.Text = LStr.Get(LS_BTN_HIGH_SCORES);
        m_view.AvatarButton.Text = LStr.Get(LS_BTN_AVATAR);
    } // ScreenGoSetup

    protected override void ScreenGoLoaded() {
    } // ScreenGoLoaded

    protected override void ScreenBind() {
        m_view.SinglePlayerButton.SetValueChangedDelegate(this.OnSinglePlayerClicked);
        m_view.DressingRoomButton.SetValueChangedDelegate(this.OnDressingRoomClicked);
        m_view.StoreButton.SetValueChangedDelegate(this.OnStoreClicked);
        m_view.HighScoresButton.SetValueChangedDelegate(this.OnHighScoresClicked);
        m_view.AvatarButton.SetValueChangedDelegate(this.OnAvatarClicked);
    } // ScreenBind

    /// <summary>
    /// Each button that ScreenBind wires gets a null delegate here. If a button is added to one
    /// method, it must be added to the other, or its handler stays attached to this presenter.
    /// </summary>
    protected override void ScreenUnbind() {
        m_playerInfoBar.Unbind();
        m_view.SinglePlayerButton.SetValueChangedDelegate(null);
        m_view.DressingRoomButton.SetValueChangedDelegate(null);
        m_view.StoreButton.SetValueChangedDelegate(null);
        m_view.HighScoresButton.SetValueChangedDelegate(null);
        m_view.AvatarButton.SetValueChangedDelegate(null);
    } // ScreenUnbind

    //LL2 button handlers
    private void OnSinglePlayerClicked(IUIObject o) {
        GoToPlace(SongSelectionScreen.PLACE);
    } // OnSinglePlayerClicked

    private void OnDressingRoomClicked(IUIObject o) {
        // With no AvatarModel present, the tap does nothing and shows no message.
        if(this.AvatarLoaded()) {
            GoToPlace(ItemStoreScreen.PLACE);
        }
    } // OnDressingRoomClicked

    private void OnStoreClicked(IUIObject o) {
        // The active subview is written to the shared StoreModel before navigating, so the store
        // screen opens on PAID rather than its last subview.
        ServiceLocator.Get.GetService<StoreModel>().ActiveSubview = StoreSubViewType.PAID;
        GoToPlace(StoreScreen.PLACE);
    }

    private void OnHighScoresClicked(IUIObject o) {
        GoToPlace(LeaderBoardSongSelectionScreen.PLACE);
    } // OnHighScoresClicked

    private void OnAvatarClicked(IUIObject o) {
        if(this.AvatarLoaded()) {
            GoToPlace(AvatarCustomizationScreen.PLACE);
        }
    } // OnAvatarClicked

    /// <summary>
    /// Searches the loaded scene with Unity's FindObjectOfType on every call and reports whether an
    /// AvatarModel instance was found.
    /// </summary>
    private bool AvatarLoaded() {
        AvatarModel model = FindObjectOfType(typeof(AvatarModel)) as AvatarModel;
        return model != null;
    }
}
