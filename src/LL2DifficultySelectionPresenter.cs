/*
 * Runs difficulty selection for the song held by the GamePlayModel service. Setup fills the title,
 * the song title and an "artist - mm:ss" line. Load shows the album thumbnail and gives each level
 * presenter the song's difficulty level at the same index. Bind listens for the locked-level
 * notification, which opens the locked popup, and wires the charts button; unbind undoes both.
 */
using System;
using UnityEngine;

public class LL2DifficultySelectionPresenter : SongMgmtScreenPresenter<LibrarySongModel, DifficultySelectionView> {
    private const string LS_TITLE = "DSTitle";

    public LL2PlayerInfoPresenter m_playerInfoBar;
    public LL2DifficultyLevelPresenter[] m_difficultyLevels;

    public DifficultyLockedPopupPresenter m_lockedPopupPresenter;

    //override properties
    override public Place Place { get { return DifficultySelectionScreen.PLACE; } }

    /// <summary>
    /// Reads the song from the service on every access rather than storing it, so it always
    /// reflects the song GamePlayModel currently holds.
    /// </summary>
    public override LibrarySongModel Model { get { return ServiceLocator.Get.GetService<GamePlayModel>().Song; } }

    protected override bool DisplaysLogo { get { return false; } }

    protected override void ScreenBind() {
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.DIFFICULTY_LOCKED_POPUP_OPEN, OnDifficultyLockedPopupOpen);
        m_view.ViewChartsButton.SetValueChangedDelegate(this.OnViewChartsClicked);

        // Level presenters are only reset here; ScreenGoLoaded binds them after their models are
        // assigned.
        for(int i = 0; i < m_difficultyLevels.Length; i++) {
            LL2DifficultyLevelPresenter diffPresenter = m_difficultyLevels[i];
            diffPresenter.Reset();
        }
    }

    protected override void ScreenUnbind() {
        m_playerInfoBar.Unbind();
        m_view.AlbumThumbnail.Presenter.Unbind();
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.DIFFICULTY_LOCKED_POPUP_OPEN, OnDifficultyLockedPopupOpen);

        foreach(LL2DifficultyLevelPresenter diffPresenter in m_difficultyLevels) {
            diffPresenter.Unbind();
        }

        m_view.ViewChartsButton.SetValueChangedDelegate(null);
    }

    protected override void ScreenGoSetup() {
        LL2PlayerInfoModel info = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        info.ScreenTitle = LStr.Get(LS_TITLE);
        m_playerInfoBar.GoWith(info);
        this.View.TitleLabel.Text = this.Model.Title;
        // Length is floored to whole seconds, so 185.7 becomes 185 and then "03:05".
        this.View.AlbumAndTimeLabel.Text = this.Model.Artist + " - " + ToLengthStr(Mathf.FloorToInt(this.Model.Length));
    }

    protected override void ScreenGoLoaded() {
        SongModel model = this.Model;

        SongThumbnailPresenter thumbPresenter = m_view.AlbumThumbnail.Presenter as SongThumbnailPresenter;
        thumbPresenter.GoWith(model);
        // Array slot i shows difficulty level i, so the order of m_difficultyLevels in the scene
        // sets the order the levels appear in.
        for(int i = 0; i < m_difficultyLevels.Length; i++) {
            LL2DifficultyLevelPresenter diffPresenter = m_difficultyLevels[i];
            diffPresenter.Reset();
            diffPresenter.Model = model.GetDifficultyLevel(i);
            diffPresenter.Bind();
            diffPresenter.Go();
        }
    }

    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_DIFFICULTY_SELECTION; } }

    private void OnDifficultyLockedPopupOpen(Notification n) {
        DifficultyLevelModel model = n.Body as DifficultyLevelModel;
        m_lockedPopupPresenter.Open(model);
    }

    protected string ToLengthStr(int secs) {
        // secs / 60 is already integer division, so FloorToInt receives a whole number. For
        // example, 185 gives m = 3 and s = 5.
        int m = Mathf.FloorToInt(secs / 60);
        int s = secs % 60;
        return S2D(m) + ":" + S2D(s);
    }

    //two digit String from Int
    private string S2D(int i) {
        // Pads to two digits, so 5 gives "05" and 12 gives "12"; values of 100 or more keep all
        // their digits.
        if(i < 10) {
            return "0" + i;
        }
        return i.ToString();
    }

    private void OnViewChartsClicked(IUIObject o) {
        // Hands the current song to the ViewChartsModel service before navigating to the charts
        // screen.
        ServiceLocator.Get.GetService<ViewChartsModel>().Song = this.Model;
        GoToPlace(ViewChartsScreen.PLACE);
    }
}
