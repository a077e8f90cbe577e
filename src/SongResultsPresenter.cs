/*
 * Drives the song results screen in two phases. ScreenGoSetup fills the title, artist, score and
 * stars from local game-play data and hides the rank buttons. ScreenGoLoaded rewrites the score
 * and shows the per-region rank buttons. The personal-best flag, returned when the result is saved
 * to the library, is kept between the phases. Load failures are routed to the network handler, to
 * the handle selection screen, or to the base handling. A NetworkAccessModel load success reloads
 * the results model if it has not loaded.
 */
using System;
using UnityEngine;

public class SongResultsPresenter : SongMgmtScreenPresenter<SongResultsModel, SongResultsView> {
  public SongThumbnailPresenter m_songThumbnailPresenter;
  public SongStarsPresenter m_starsPresenter;
  public RegionRankButtonPresenter m_rankGlobalButtonPresenter;
  public RegionRankButtonPresenter m_rankCountryButtonPresenter;
  public RegionRankButtonPresenter m_rankUSStateOrNonUSCityButtonPresenter;
  public RegionRankButtonPresenter m_rankUSCityButtonPresenter;

  public MultiPlayerComingSoonAlertPresenter m_multiplayerComingSoonPopup;

  private static string LS_SCORE_NEW_PERSONAL_BEST = "ReportNewPersonalBestTitle";
  private static string LS_SCORE_STD_FORMAT = "ReportScoreFormat";

  /// <summary>
  /// Set once from SaveResult in ScreenGoSetup and reused by ScreenGoLoaded, so both phases format
  /// the score the same way.
  /// </summary>
  private bool m_IsLastScoreSubmissionNewPersonalBest;

  public override Place Place {
    get {
      return SongResultsScreen.PLACE;
    }
  }

  public override SongResultsModel Model {
    get {
      return ServiceLocator.Get.GetService<SongResultsModel>();
    }
  }

  public override void Reset() {
    base.Reset();
    m_starsPresenter.Reset();
  }

  protected override int ScreenPanelIndex {
    get {
      return ScreenMenuManager.PANEL_SONG_RESULTS;
    }
  }

  protected override void ScreenBind() {
    m_view.RetryButton.SetValueChangedDelegate(OnRetryClicked);
    m_view.BuySongButton.SetValueChangedDelegate(OnBuySong);
    m_view.BuyPackButton.SetValueChangedDelegate(OnBuyPack);
    m_view.ViewChartsButton.SetValueChangedDelegate(OnViewCharts);
    m_starsPresenter.Bind();
    // Subscribed here and removed in ScreenUnbind, so a restored connection triggers a reload only
    // while the screen is bound.
    ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded += OnConnectionRestored;
  }

  protected override void ScreenGoSetup() {
    Debug.Log("SongResults Presenter Handle - " + ServiceLocator.Get.GetService<HandleModel>().Handle);

    SongModel song = Model.Song;
    m_view.Bkg.Hide(false);
    m_songThumbnailPresenter.Reset();
    m_songThumbnailPresenter.Model = Model.Song;
    m_songThumbnailPresenter.Bind();
    m_songThumbnailPresenter.Go();
    m_view.TitleLabel.Text = song.Title;
    string artistAndDifficulty = song.Artist;
    // The difficulty is appended only when the song has an album; otherwise the label shows just
    // the artist.
    if (song.Album != null) {
      artistAndDifficulty = artistAndDifficulty + " - " + Model.GamePlayModel.Difficulty.LevelDisplayName;
    }
    m_view.ArtistAndDifficultyLabel.Text = artistAndDifficulty;
    // save result before loading this click so that we know what the previous high score was
    m_IsLastScoreSubmissionNewPersonalBest = ServiceLocator.Get.GetService<SongLibraryModel>().SaveResult(Model.GamePlayModel);
    m_view.ScoreLabel.Text = FormatScore(Model.Score.Points, m_IsLastScoreSubmissionNewPersonalBest);
    m_starsPresenter.DisplayStars(Model.GamePlayModel.Score);
    // The rank boxes stay hidden until DisplayRegionRankBoxes runs from ScreenGoLoaded.
    HideRegionRankBoxes(true);
  }

  /// <summary>
  /// A new best gives the localized title, " - " and the score, as in "title - 1500"; otherwise the
  /// first "%@" in the localized format string is replaced by the score.
  /// </summary>
  private string FormatScore(int score, bool newPersonalBest) {
    if (newPersonalBest) {
      return LStr.Get(LS_SCORE_NEW_PERSONAL_BEST) + " - " + score;
    } else {
      return TWUtils.ReplaceFirst(LStr.Get(LS_SCORE_STD_FORMAT), "%@", "" + score);
    }
  }

  protected override void ScreenGoLoaded() {
    m_view.ScoreLabel.Text = FormatScore(Model.Score.Points, m_IsLastScoreSubmissionNewPersonalBest);
    m_songThumbnailPresenter.Go();
    DisplayRegionRankBoxes();
  }

  protected override void ScreenUnbind() {
    m_view.RetryButton.SetValueChangedDelegate(null);
    m_view.BuySongButton.SetValueChangedDelegate(null);
    m_view.BuyPackButton.SetValueChangedDelegate(null);
    m_view.ViewChartsButton.SetValueChangedDelegate(null);
    m_songThumbnailPresenter.Unbind();
    ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded -= OnConnectionRestored;
    m_multiplayerComingSoonPopup.Close();
  }

  /// <summary>
  /// The network error type is checked first, so a missing handle is handled only for non-network
  /// failures.
  /// </summary>
  protected override void OnModelLoadFail(object sender, EventArgs args) {
    DisplayLoadingCircle(false);
    if (Model.ErrorType == ErrorType.NETWORK) {
      OnModelLoadFailNetwork();
    } else if (Model.PlayerNeedsHandle) {
      GoToPlace(HandleSelectionScreen.PLACE);
    } else {
      base.OnModelLoadFail(sender, args);
    }
  }

  /// <summary>
  /// Returns early, leaving the boxes hidden, when the server is unreachable. If the location has a
  /// state, the third box shows the REGION rank and the fourth the CITY rank. Without a state, the
  /// third box shows the CITY rank and the fourth is hidden.
  /// </summary>
  private void DisplayRegionRankBoxes() {
    if (!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) {
      return;
    }
    Debug.Log("[" + Time.time + "] " + GetType() + "::DisplayRegionRankBoxes");
    HideRegionRankBoxes(false);
    TWLocationInfo locInfo = Model.CurrentLocationModel.LocationInfo;
    PresentRank(m_rankGlobalButtonPresenter, Model.RankForRegion(RegionType.GLOBAL));
    PresentRank(m_rankCountryButtonPresenter, Model.RankForRegion(RegionType.COUNTRY));
    bool hasUSState = locInfo != null && locInfo.HasState();
    if (hasUSState) {
      PresentRank(m_rankUSStateOrNonUSCityButtonPresenter, Model.RankForRegion(RegionType.REGION));
      PresentRank(m_rankUSCityButtonPresenter, Model.RankForRegion(RegionType.CITY));
    } else {
      PresentRank(m_rankUSStateOrNonUSCityButtonPresenter, Model.RankForRegion(RegionType.CITY));
      m_rankUSCityButtonPresenter.Hide(true);
    }
  }

  private void HideRegionRankBoxes(bool tf) {
    m_rankGlobalButtonPresenter.Hide(tf);
    m_rankCountryButtonPresenter.Hide(tf);
    m_rankUSStateOrNonUSCityButtonPresenter.Hide(tf);
    m_rankUSCityButtonPresenter.Hide(tf);
  }

  /// <summary>
  /// Resets the presenter, assigns the model, binds the click handler and then displays. A null
  /// model makes the button hide its view in Go.
  /// </summary>
  private void PresentRank(RegionRankButtonPresenter p, RegionRankModel model) {
    p.Reset();
    p.Model = model;
    p.Bind();
    p.Go();
  }

  private void OnRetryClicked(IUIObject obj) {
    NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.SONG_RESULTS_RETRY_SONG);
  }

  private void OnBuySong(IUIObject obj) {
    NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.OPEN_BROWSER, Model.Song.ArtistAmazonUrl);
  }

  private void OnBuyPack(IUIObject obj) {
    m_multiplayerComingSoonPopup.Open();
  }

  private void OnViewCharts(IUIObject obj) {
    if (!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) {
      // hit the button, but we know there is no internet
    }
    // The selected song is handed to the charts model before the screen change.
    ServiceLocator.Get.GetService<ViewChartsModel>().Song = Model.Song;
    GoToPlace(ViewChartsScreen.PLACE);
  }

  /// <summary>
  /// Reloads only when the model has not finished loading, for example after an earlier network
  /// failure.
  /// </summary>
  private void OnConnectionRestored(object sender, EventArgs args) {
    if (!Model.IsLoaded) {
      Model.Reload();
    }
  }
}
