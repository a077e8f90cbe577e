using LitJson;
using UnityEngine;

/// <summary>
/// Class for recording and replaying a song performance
/// </summary>
public class PerformanceModel : MonoBehaviour, IService, IModel
{
    public const string LastPerformancePlayerPrefsKey = "LastPerformance";

    /// <summary>
    /// Each read parses the saved string again. With no saved run it returns a new, empty
    /// PerformanceData.
    /// </summary>
    public static PerformanceData LatestPerformance
    {
        get
        {
            return PlayerPrefs.HasKey(LastPerformancePlayerPrefsKey)
                ? JsonMapper.ToObject<PerformanceData>(PlayerPrefs.GetString(LastPerformancePlayerPrefsKey))
                : new PerformanceData();
        }
    }

    /// <summary>
    /// Current mode
    /// </summary>
    public PerformanceMode Mode { get; set; }

    /// <summary>
    /// How often to sample the player's performance
    /// </summary>
    public float recordingFrequencySeconds;

    public bool debug;

    private int sampleFrequency;
    private bool recording;
    private int lastSampleTime;

    /// <summary>
    /// Current performance data
    /// </summary>
    public PerformanceData PerformanceData { get; private set; }

    /// <summary>
    /// Challenge data
    /// </summary>
    public PerformanceData ChallengeData { get; set; }

    /// <summary>
    /// Current performance sample at current song time
    /// </summary>
    public PerformanceSample CurrentSample
    {
        get
        {
            return PerformanceData == null
                ? new PerformanceSample()
                : PerformanceData.GetSample(SongModel.PlayerTime);
        }
    }

    /// <summary>
    /// Current challenge sample at current song time
    /// </summary>
    public PerformanceSample ChallengeSample
    {
        get { return ChallengeData == null ? new PerformanceSample() : ChallengeData.GetSample(SongModel.PlayerTime); }
    }

    /// <summary>
    /// Player score as percent of current Max
    /// </summary>
    public float PlayerPercent
    {
        get
        {
            if (PerformanceData == null || ChallengeData == null)
            {
                return 0f;
            }
            // Both bars are scaled against the larger of the live score and the challenger's final
            // score. For example, a live score of 500 against a final 1000 gives 0.5.
            float max = Mathf.Max(CurrentSample.Score, ChallengeData.Score);
            return max != 0f ? CurrentSample.Score / max : 0f;
        }
    }

    /// <summary>
    /// Challenger score as percent of current Max
    /// </summary>
    public float ChallengerPercent
    {
        get
        {
            if (PerformanceData == null || ChallengeData == null)
            {
                return 0f;
            }
            float max = Mathf.Max(CurrentSample.Score, ChallengeData.Score);
            // The challenger's sample at the current time is divided by the same max, so the two
            // bars share one scale.
            return max != 0f ? ChallengeSample.Score / max : 0f;
        }
    }

    /// <summary>
    /// Name to show for player
    /// </summary>
    public string PlayerName
    {
        get { return "Anonymous"; }
    }

    /// <summary>
    /// Name to show for challenger
    /// </summary>
    public string ChallengerName
    {
        get { return ChallengeData != null ? ChallengeData.Name : "Anonymous"; }
    }

    /// <summary>
    /// Reference to score model
    /// </summary>
    private LL2ScoreModel ScoreModel
    {
        get
        {
            var gameModelService = ServiceManager.GetService<GameModelService>();
            return gameModelService != null && gameModelService.GameModel != null
                ? gameModelService.GameModel.ScoreModel
                : null;
        }
    }

    /// <summary>
    /// Reference to song model
    /// </summary>
    private LL2SongModel SongModel
    {
        get
        {
            var gameModelService = ServiceManager.GetService<GameModelService>();
            return gameModelService != null && gameModelService.GameModel != null
                       ? gameModelService.GameModel.SongModel
                       : null;
        }
    }

    /// <summary>
    /// Current difficulty level
    /// </summary>
    private DifficultyLevelConfig DifficultyLevel
    {
        get
        {
            var gameModelService = ServiceManager.GetService<GameModelService>();
            return gameModelService != null && gameModelService.GameModel != null
                       ? gameModelService.GameModel.DifficultyLevel
                       : null;
        }
    }

    /// <summary>
    /// Initialize
    /// </summary>
    public void Init()
    {
        // The interval is converted from seconds to song milliseconds. For example, 0.25 s becomes
        // 250.
        sampleFrequency = Mathf.RoundToInt(recordingFrequencySeconds * 1000);
    }

    /// <summary>
    /// Start recording a new performance
    /// </summary>
    /// <param name="avatarConfig">
    /// Avatar config.
    /// </param>
    public void StartRecording(AvatarConfig avatarConfig)
    {
        PerformanceData = new PerformanceData();
        PerformanceData.Name = "PLAYER";
        PerformanceData.Avatar = avatarConfig;
        // SongModel.Song and DifficultyLevel must already be set before recording starts.
        PerformanceData.SongId = SongModel.Song.SongId;
        PerformanceData.Level = DifficultyLevel.level;

        lastSampleTime = 0;
        recording = true;
    }

    /// <summary>
    /// Stop the currently recording performance
    /// </summary>
    public void StopRecording()
    {
        // The final totals are copied only once, while a recording is active, so calling this
        // again leaves them unchanged.
        if (recording)
        {
            recording = false;
            PerformanceData.Score = ScoreModel.Points;
            PerformanceData.Stars = ScoreModel.Stars;
        }
    }

    /// <summary>
    /// Store the current performance to recent performances
    /// </summary>
    public void SaveRecording()
    {
        Debug.Log(string.Format("PerformanceModel.SaveRecording()\n{0}", PerformanceData));

        // Stopping first copies the final score and stars in, so they are included in the saved
        // string.
        StopRecording();
        var performanceDataString = JsonUtil.ToJsonObj(PerformanceData);

        PlayerPrefs.SetString(LastPerformancePlayerPrefsKey, performanceDataString);

        recording = false;
    }

    private void LateUpdate()
    {
        // Samples are taken at most once per interval of song time, and LateUpdate reads the
        // scores after this frame's changes.
        if (SongModel != null && recording && SongModel.PlayerTime > lastSampleTime + sampleFrequency)
        {
            // A sample is added only when points or stars differ from the stored sample at this
            // time, so long stretches with no change add no entries.
            if (CurrentSample.Score != ScoreModel.Points || CurrentSample.Stars != ScoreModel.Stars)
            {
                PerformanceData.AddSample(SongModel.PlayerTime, ScoreModel.Points, ScoreModel.Stars,
                                          ScoreModel.LegendPowerLevel);
            }
            lastSampleTime = SongModel.PlayerTime;
        }
    }
}
