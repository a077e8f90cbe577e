/*
 * Gives the song results screen its game-play data and submits the finished score while loading.
 * DoLoadCoroutine runs in a fixed order: a server reachability check, then the account, handle and
 * location loads, then score submission. A failure at a required step calls LoadFail and stops.
 * The submission request stays in m_scoreSubReq, so RankForRegion can read region ranks from it
 * until DoUnload clears it. Song, Score and DifficultyLevel all read through GamePlayModel, which
 * is fetched from the service locator on each access.
 */
using UnityEngine;
using System.Collections;

public class LL2SongResultsModel : AbstractCoLoadableModel, SongResultsModel 
{
    /// <summary>
    /// Null before a submission is made and after unload; RankForRegion returns null in both cases.
    /// </summary>
    private ScoreSubmissionRequest m_scoreSubReq;

    public bool PlayerNeedsHandle
    {
        // True in exactly the state where DoLoadCoroutine stops with "player needs handle".
        get { return !ServiceLocator.Get.GetService<HandleModel>().HasHandle; }
    }

    public SongModel Song
    {
        get { return GamePlayModel.Song; }
    }

    public ScoreModel Score
    {
        get { return GamePlayModel.Score; }
    }

    public DifficultyLevelModel DifficultyLevel
    {
        get { return GamePlayModel.Difficulty; }
    }

    public GamePlayModel GamePlayModel
    {
        get { return ServiceLocator.Get.GetService<GamePlayModel>(); }
    }

    public void RetrySong()
    {
        // Prepares the song already held by the game-play model again.
        GamePlayModel.PrepareToPlay(GamePlayModel.Song);
    }

    public CurrentLocationModel CurrentLocationModel
    {
        get { return ServiceLocator.Get.GetService<CurrentLocationModel>(); }
    }

    /// <summary>
    /// Stamps the returned rank object with the current song and difficulty, changing that object
    /// in place. It returns null when no submission exists or the request has no rank for the
    /// region type.
    /// </summary>
    public RegionRankModel RankForRegion(string regionType)
    {
        if (m_scoreSubReq == null)
        {
            return null;
        }

        RegionRankModel rank = m_scoreSubReq.RegionRankForRegionType(regionType);
        if (rank != null)
        {
            rank.Song = Song;
            rank.DifficultyLevel = DifficultyLevel;
        }

        return rank;
    }

    protected override IEnumerator DoLoadCoroutine()
    {
        // Ends the load before any model is loaded when the server is unreachable.
        if (!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) 
        {
            LoadFail( ErrorType.NETWORK, "No Connection" );
            yield break;
        }


        // Get the local account
        AccountModel accountModel = ServiceLocator.Get.GetService<AccountModel>();
        if (!accountModel.IsLoaded)
        {
            yield return StartCoroutine(accountModel.LoadCoroutine());
            // A failed load reports its own error here but does not exit; the IsLoaded check below
            // ends the coroutine.
            if(accountModel.IsError)
            {
                Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Account model failed 1.");
                LoadFail(accountModel.ErrorType, accountModel.ErrorMessage);
            }
        }
        if (!accountModel.IsLoaded)
        {
            // The generic message is used only when no specific error was reported, so LoadFail is
            // not called a second time.
            if(!IsError)
            {
                Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Account model failed 2.");
                LoadFail( ErrorType.NONE, "Unable to create/load account");
            }
            yield break;
        }
      
        // Get the handle
        HandleModel handleModel = ServiceLocator.Get.GetService<HandleModel>();
        if (!handleModel.IsLoaded)
        {
            yield return StartCoroutine(handleModel.LoadCoroutine());
            if (handleModel.IsError)
            {
                Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Handle failed 1.");
                LoadFail(handleModel.ErrorType, handleModel.ErrorMessage);
            }
        }
        // Tests HasHandle rather than IsLoaded, so a loaded handle model that holds no handle also
        // ends the load.
        if (!handleModel.HasHandle)
        {
            if (!IsError)
            {
                LoadFail(ErrorType.NONE, "player needs handle");
            }
            else
            {
                Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Handle failed 2.");
            }
            yield break;
        }

        CurrentLocationModel locationModel = CurrentLocationModel;
        if (!locationModel.IsLoaded)
        {
            // The outcome of this load is not checked and does not stop the submission.
            yield return StartCoroutine(locationModel.LoadCoroutine());
        }

        GamePlayModel gamePlayModel = GamePlayModel;
        m_scoreSubReq = ServiceLocator.Get.GetService<ScoreSubmissionService>().SubmitScore(
            accountModel.UUID, 
            gamePlayModel.Song.Id,  
            gamePlayModel.Difficulty.DifficultyLevel, 
            gamePlayModel.Score.Points);
        // The request runs as a coroutine, with this model passed to Execute.
        yield return StartCoroutine(m_scoreSubReq.Execute(this));

        if (m_scoreSubReq.IsError)
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Score failed.");
            LoadFail(m_scoreSubReq.ErrorType, m_scoreSubReq.Error);
        }
        else
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine().  Score good.");
            // The leaderboard model is reset before success is reported.
            ServiceLocator.Get.GetService<LeaderBoardModel>().Reset();
            LoadSuccess();
        }
    }

    protected override void DoUnload()
    {
        // Dropping the request makes later RankForRegion calls return null.
        m_scoreSubReq = null;
    }
}
