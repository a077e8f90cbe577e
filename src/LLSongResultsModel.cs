/*
 * Loads song results by submitting the just-played score to the server in a coroutine. Before
 * submitting, it checks that the server is reachable and that the account, handle and current
 * location are loaded, loading each one that isn't. Song, score and difficulty are read from the
 * GamePlayModel service on every access. After a load, RankForRegion reads per-region ranks from
 * the stored submission request. DoUnload drops that request, so ranks are null until the next
 * load.
 */
using System.Collections;
using UnityEngine;

public class LLSongResultsModel : AbstractCoLoadableModel, SongResultsModel {

  /// <summary>
  /// Set during loading and cleared in DoUnload; RankForRegion returns null while it is null.
  /// </summary>
  private ScoreSubmissionRequest m_scoreSubReq;

  public bool PlayerNeedsHandle {
    get {
      return !ServiceLocator.Get.GetService<HandleModel>().HasHandle;
    }
  }

  public void RetrySong() {
    GamePlayModel.PrepareToPlay(GamePlayModel.Song);
  }

  public SongModel Song {
    get {
      return GamePlayModel.Song;
    }
  }

  public ScoreModel Score {
    get {
      return GamePlayModel.Score;
    }
  }

  public DifficultyLevelModel DifficultyLevel {
    get {
      return GamePlayModel.Difficulty;
    }
  }

  public GamePlayModel GamePlayModel {
    get {
      return ServiceLocator.Get.GetService<GamePlayModel>();
    }
  }

  public CurrentLocationModel CurrentLocationModel {
    get {
      return ServiceLocator.Get.GetService<CurrentLocationModel>();
    }
  }

  /// <summary>
  /// Returns null before any submission, or when the request holds no rank for that region type.
  /// </summary>
  public RegionRankModel RankForRegion(string regionType) {
    if (m_scoreSubReq == null) {
      return null;
    }
    RegionRankModel rank = m_scoreSubReq.RegionRankForRegionType(regionType);
    if (rank != null) {
      // insert our own song and difficulty rather than depend on the server's
      rank.Song = Song;
      rank.DifficultyLevel = this.DifficultyLevel;
    }
    return rank;
  }

  protected override IEnumerator DoLoadCoroutine() {

    // check network
    NetworkAccessModel networkModel = ServiceLocator.Get.GetService<NetworkAccessModel>();
    if (!networkModel.CheckAndUpdateLLServerReachability()) {
      Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  No Internet");
      // no internet
      LoadFail(ErrorType.NETWORK, "No Connection");
      yield break;
    }

    // check account
    AccountModel accountModel = ServiceLocator.Get.GetService<AccountModel>();
    // If the account load fails, the failure is recorded but the coroutine carries on; the next
    // check stops it because the account is still not loaded.
    if (!accountModel.IsLoaded) {
      yield return StartCoroutine(accountModel.LoadCoroutine());
      if (accountModel.IsError) {
        Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Account model failed 1.");
        LoadFail(accountModel.ErrorType, accountModel.ErrorMessage);
      }
    }
    // Covers both a failed load and a load that ended without error but left the account unloaded.
    // The IsError guard keeps LoadFail from being called a second time when the block above
    // already reported a failure.
    if (!accountModel.IsLoaded) {
      if (!IsError) {
        Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Account model failed 2.");
        LoadFail(ErrorType.NONE, "Unable to create/load account");
      }
      yield break;
    }

    // check handle
    HandleModel handleModel = ServiceLocator.Get.GetService<HandleModel>();
    if (!handleModel.IsLoaded) {
      yield return StartCoroutine(handleModel.LoadCoroutine());
      if (handleModel.IsError) {
        Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  HandleModel failed 1.");
        LoadFail(handleModel.ErrorType, handleModel.ErrorMessage);
      }
    }
    // Stops whenever there is no handle, whether the load failed or the player simply has none.
    // Only the second case reports the "player needs handle" failure, which SongResultsPresenter
    // picks up through PlayerNeedsHandle.
    if (!handleModel.HasHandle) {
      if (!IsError) {
        Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Player needs handle.");
        LoadFail(ErrorType.NONE, "player needs handle");
      } else {
        Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  HandleModel failed 2.");
      }
      yield break;
    }

    // if they've visited the location screen, might already have it
    CurrentLocationModel locationModel = CurrentLocationModel;
    // The result of the location load is not checked, so score submission goes ahead even if it
    // fails.
    if (!locationModel.IsLoaded) {
      yield return StartCoroutine(locationModel.LoadCoroutine());
    }

    GamePlayModel localGamePm = GamePlayModel;

    // post the score
    Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Submitting the score.");
    // Sends the account UUID, song id, difficulty level and points. The request is kept in the
    // field so RankForRegion can read its region ranks later.
    m_scoreSubReq = ServiceLocator.Get.GetService<ScoreSubmissionService>().SubmitScore(accountModel.UUID, 
      localGamePm.Song.Id, localGamePm.Difficulty.DifficultyLevel, localGamePm.Score.Points);
    yield return StartCoroutine(m_scoreSubReq.Execute(this));

    // check score
    if (m_scoreSubReq.IsError) {
      Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Score failed.");
      LoadFail(m_scoreSubReq.ErrorType, m_scoreSubReq.Error);
    } else {
      Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Score good.");
      // The leaderboard model is reset only after a successful submission.
      ServiceLocator.Get.GetService<LeaderBoardModel>().Reset();
      LoadSuccess();
    }
  }

  protected override void DoUnload() {
    m_scoreSubReq = null;
  }
}
