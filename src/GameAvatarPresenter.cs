/*
 * Drives a game avatar from the shared game model. In challenge mode it shifts the avatar sideways
 * once at Start. Each frame it sets animation speed from the current BPM. After all Updates it
 * opens the mouth while the current lyric's time span covers the song time. It picks next
 * animations from a range that widens with legend power.
 */
using UnityEngine;

public class GameAvatarPresenter : AvatarPresenter, IPresenter 
{
    public float bpmToAnimationSpeedScaler;
    public float challengeModeOffset;
    public AvatarPlayerType playerType;
    
    private GameModel _gameModel;

    #region Properties

    private GameModel GameModel
    {
        // The game model is looked up on first use and then cached.
        get { return _gameModel != null ? _gameModel : _gameModel = ServiceManager.GetService<GameModelService>().GameModel; }
    }

    private DifficultyLevelConfig DifficultyLevelConfig
    {
        get { return GameModel.DifficultyLevel; }
    }

    private LL2SongModel SongModel
    {
        get { return GameModel.SongModel; }
    }

    private LL2ScoreModel ScoreModel
    {
        get { return GameModel.ScoreModel; }
    }

    private PerformanceModel PerformanceModel
    {
        // Unlike the game model, the performance model is fetched from the service manager on
        // every access.
        get { return ServiceManager.GetService<PerformanceModel>(); }
    }
    
    #endregion

    private void Start()
    {
        if (PerformanceModel.Mode == PerformanceMode.Challenge)
        {
            // Offset the avatar to the left or right in challenge mode
            var offset = challengeModeOffset * (playerType == AvatarPlayerType.Player ? Vector3.right : Vector3.left);
            // The player shifts right and any other player type shifts left, by
            // challengeModeOffset units.
            transform.position += offset;
        }
    }
    
    void Update ()
    {
        if (SongModel.CurrentBpm != null)
        {
            // For example, BPM 120 with a scaler of 0.01 gives an animation speed of 1.2; with no
            // current BPM the speed is left unchanged.
            avatarView.AnimationSpeed = SongModel.CurrentBpm.Value * bpmToAnimationSpeedScaler;
        }
    }

    private void LateUpdate()
    {
        // LateUpdate runs after every Update, so the mouth reads the lyric index the song model
        // advanced this frame.
        avatarView.MouthOpen = SongModel.CurrentLyric != null ? IsLyricPlayingNow(SongModel.CurrentLyric) : false;
    }

    private bool IsLyricPlayingNow(ILyric lyric)
    {
        // Both ends are inclusive: a lyric starting at 1000 with duration 500 keeps the mouth open
        // from 1000 through 1500.
        return SongModel != null 
            ? SongModel.PlayerTime >= lyric.StartTime && SongModel.PlayerTime <= lyric.StartTime + lyric.Duration
            : false;
    }

    #region Overridden methods
    
    protected override AvatarAnimation GetNextAnimation()
    {
        var legendPower = (float)(playerType == AvatarPlayerType.Player ? PerformanceModel.CurrentSample.LegendPower : PerformanceModel.ChallengeSample.LegendPower);
        var allAnimations = (AvatarAnimation[])System.Enum.GetValues(typeof(AvatarAnimation));
        // Only the first possibleAnimationsCount values can be drawn. With 10 animations and
        // legend power 0.35 that gives 1 + 3 = 4, so indices 0..3. With legend power active the
        // count is 11, which reaches every index.
        var possibleAnimationsCount = 1 + Mathf.FloorToInt(allAnimations.Length*(!ScoreModel.LegendPowerActive ? legendPower : 1));
        
        var nextAnimationIndex = -1;
        // Draws are repeated while they land on StevieWonder, so that value is never returned.
        while (nextAnimationIndex == -1 || allAnimations[nextAnimationIndex] == AvatarAnimation.StevieWonder)
        {
            // The clamp keeps the index in range because the count can exceed the array length.
            nextAnimationIndex = Mathf.Clamp(Mathf.FloorToInt(possibleAnimationsCount*Random.value), 0, allAnimations.Length - 1);
        }

        return allAnimations[nextAnimationIndex];
    }

    #endregion
}
