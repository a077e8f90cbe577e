/*
 * Runs the difficulty selection screen for the song held by the game-play service. Setup fills the
 * title, artist with length, and localized labels. Once loaded, it shows the song thumbnail and
 * gives each difficulty presenter the song's level at its array index, then binds and shows it. A
 * locked-level notification opens the popup, and the charts button hands the song to the charts
 * model before navigating.
 */
using UnityEngine;

/// <summary>
/// UI activity for the Difficulty Level Selection screen
/// </summary>
public class DifficultySelectionPresenter : SongMgmtScreenPresenter<LibrarySongModel, DifficultySelectionView> {

    public DifficultyLevelPresenter[] m_difficultyLevels;
    public DifficultyLockedPopupPresenter m_lockedPopupPresenter;

	#region BasicScreenPresenter

    public override Place Place {
        get { return DifficultySelectionScreen.PLACE; }
    }

    /// <summary>
    /// Read each time from the game-play service, so it follows whatever song was last set there.
    /// </summary>
    public override LibrarySongModel Model {
        get { return ServiceLocator.Get.GetService<GamePlayModel>().Song; }
    }

    private static string LS_HIGH_SCORE = "HSDHighScoresLabel";
    private static string LS_STARS = "HSDStarsLabel";

	protected override void ScreenBind() {
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.DIFFICULTY_LOCKED_POPUP_OPEN, OnDifficultyLockedPopupOpen );
        m_view.ViewChartsButton.SetValueChangedDelegate( OnViewChartsClicked );

        // Presenters are only reset here; binding waits until each one receives its level model in
        // ScreenGoLoaded.
        for( int i=0; i < m_difficultyLevels.Length; i++ ) {
            DifficultyLevelPresenter difficultyLevelPresenter = m_difficultyLevels[i];
            difficultyLevelPresenter.Reset();
        }
	}

	protected override void ScreenUnbind() {
        // Unbinds the thumbnail presenter that ScreenGoLoaded started, and every level presenter
        // bound there.
        m_view.AlbumThumbnail.Presenter.Unbind();
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.DIFFICULTY_LOCKED_POPUP_OPEN, OnDifficultyLockedPopupOpen );
        foreach (DifficultyLevelPresenter p in m_difficultyLevels) {
            p.Unbind();
        }
        m_view.ViewChartsButton.SetValueChangedDelegate( null );
	}

    protected override void ScreenGoSetup() {

        LibrarySongModel song = this.Model;
        m_view.Bkg.Hide(false);

        m_view.TitleLabel.Text = song.Title;
        // Length is floored to whole seconds before formatting, so 185.7 becomes "03:05".
        m_view.AlbumAndTimeLabel.Text = song.Artist + " - " + ToLengthStr(Mathf.FloorToInt(song.Length)); 
        m_view.HighScoreLabel.Text = LStr.Get(LS_HIGH_SCORE);
        m_view.StarsLabel.Text = LStr.Get(LS_STARS);
	}

    protected override void ScreenGoLoaded() {
        SongModel song = this.Model;
        SongThumbnailPresenter presenter = m_view.AlbumThumbnail.Presenter as SongThumbnailPresenter;
        presenter.GoWith(song);
        
        for( int i=0; i < m_difficultyLevels.Length;i++ ) {
            DifficultyLevelPresenter difficultyLevelPresenter = m_difficultyLevels[i];
            difficultyLevelPresenter.Reset();
            // Index i doubles as the difficulty number, so the array order must match levels 0
            // upward.
            difficultyLevelPresenter.Model = song.GetDifficultyLevel( i );
            difficultyLevelPresenter.Bind();
            difficultyLevelPresenter.Go();
        }
    }

    protected override int ScreenPanelIndex {
        get { return ScreenMenuManager.PANEL_DIFFICULTY_SELECTION; }
    }

    #endregion

    private void OnDifficultyLockedPopupOpen(Notification n)
    {
        DifficultyLevelModel dlm = n.Body as DifficultyLevelModel;
        m_lockedPopupPresenter.Open(dlm);
    }

    /// <summary>
    /// Splits seconds into zero-padded minutes and seconds; minutes are not capped, so 3600 gives
    /// "60:00".
    /// </summary>
    protected string ToLengthStr( int secs ) {
        int m = Mathf.FloorToInt(secs / 60);
        int s = secs % 60;

        return S2D(m) + ":" + S2D(s);
    }

    private string S2D(int i) {
        if( i < 10 ) {
            return "0"+i;
        }
        return i.ToString();
    }

    private void OnViewChartsClicked(IUIObject obj) {
        ServiceLocator.Get.GetService<ViewChartsModel>().Song = Model;
        GoToPlace( ViewChartsScreen.PLACE );
    }
}
