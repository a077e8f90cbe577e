/*
 * Shows one region's rank on a button and decides what a click does. Go hides the view when there
 * is no rank model. Otherwise it shows the rank, or a "Click to set" prompt when a non-global
 * region has no current location. That choice is stored in m_launchesLocationMenu. OnButtonClick
 * reads it to open either the location screen or the leaderboard for the model's region, song and
 * difficulty.
 */
using UnityEngine;

public class RegionRankButtonPresenter : MBGenericViewPlacementPresenter<RegionRankModel, RegionRankButtonView, RegionRankButtonPlacement> {

  private static string LS_NOT_RANKED = "ReportNotRankedTitle";

  /// <summary>
  /// Set by Go, so Go must run before a click gives the intended navigation.
  /// </summary>
  private bool m_launchesLocationMenu;

  public override void Bind() {
    m_view.Button.SetValueChangedDelegate(OnButtonClick);
  }

  public override void Go() {
    RegionRankModel mod = Model;
    if (mod == null) {
      m_view.gameObject.SetActiveRecursively(false);
    } else {
      m_view.gameObject.SetActiveRecursively(true);
      TWLocationInfo crtLocInfo = ServiceLocator.Get.GetService<CurrentLocationModel>().LocationInfo;
      if (mod.RegionType == RegionType.GLOBAL || crtLocInfo != null) {
        m_launchesLocationMenu = false;
        // A rank of zero or less shows the localized not-ranked text: Rank 0 shows that text, Rank
        // 12 shows "12".
        string rankStr = mod.Rank > 0 ? mod.Rank.ToString() : LStr.Get(LS_NOT_RANKED);
        m_view.RankLabel.Text = rankStr;
        m_view.RegionNameLabel.Text = mod.RegionName;
      } else {
        m_launchesLocationMenu = true;
        m_view.RankLabel.Text = "Click to set";
        m_view.RegionNameLabel.Text = "No " + LStr.RegionTypeDisplayName(mod.RegionType);
      }
    }
  }

  public override void Unbind() {
    m_view.Button.SetValueChangedDelegate(null);
  }

  /// <summary>
  /// Toggles the presenter's own game object and its children, whereas Go toggles the view's game
  /// object.
  /// </summary>
  public void Hide(bool tf) {
    gameObject.SetActiveRecursively(!tf);
  }

  private void OnButtonClick(IUIObject o) {
    if (m_launchesLocationMenu) {
      ServiceLocator.Get.GetService<AppController>().GoToPlace(LocationScreen.PLACE);
    } else {
      LeaderBoardModel lbm = ServiceLocator.Get.GetService<LeaderBoardModel>();
      lbm.CurRegionType = Model.RegionType;
      lbm.Song = Model.Song;
      lbm.DifficultyLevel = Model.DifficultyLevel;
      ServiceLocator.Get.GetService<AppController>().GoToPlace(LeaderBoardScreen.PLACE);
    }
  }
}
