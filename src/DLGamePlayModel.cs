/*
 * Runs one play session. Init wires up the audio player, beat timing, choreography builder and
 * kick-it-up model, then ResetGame builds a fresh choreography, so Init must come before any other
 * call. Each UpdateForTime call asks the choreography for the active and on-deck moves at the
 * current play time, and ends the game once the song finishes or passes the last playable beat.
 * Scored iterations of the active move reach HandleMoveResult, which adds points and raises
 * MoveScoreAdded.
 */
using System;
using UnityEngine;

public class DLMoveScoreEventArgs : EventArgs {

  private DLResult m_result;
  private String m_moveId;
  private int m_moveItr;
  private int m_points;

  public DLMoveScoreEventArgs(String moveId, int moveItr, DLResult result, int points) {
    m_moveId = moveId;
    m_moveItr = moveItr;
    m_result = result;
    m_points = points;
  }

  public float Points { get { return m_points; } }
  public DLResult Result { get { return m_result; } }
  public string MoveId { get { return m_moveId; } }
  public int MoveItr { get { return m_moveItr; } }
}

public class DLGamePlayModel : Model {
  public event EventHandler Paused;
  public event EventHandler Resumed;
  public event EventHandler Restarted;
  public event EventHandler GameCompleted;
  public event DLGestureScoreEventHandler ActiveMoveGestureScoreAdded;
  public event DLMoveScoreEventHandler MoveScoreAdded;
  
  private int m_firstActiveLevelIndex = -1;

  private SongModel m_songModel;

  private DLChoreographyBuilder m_timelineBuilder;

  private bool m_didGameOver;

  private DLAudioPlayerModel m_audioPlayer;
  
  private AudioClip m_songAudioClip;
  
  private DLMoveRef m_onDeckMove;
  private DLMoveRef m_activeMove;
  private DLChoreography m_choreography;

  private DLScoreModel m_scoreModel;

  private DLKickItUpModel m_kickItUpModel;
  private DLBeatTimeModel m_beatTimeModel;

  private DLSongGamePlayData m_gamePlayData;

  private DLMoveFeedbackRingModel m_moveFeedbackModel;

  public AudioClip SongAudioClip { get { return m_songAudioClip; } }
  public DLKickItUpModel KickItUpModel { get { return m_kickItUpModel; } }
  public DLBeatTimeModel BeatTimeModel { get { return m_beatTimeModel; } }
  public SongModel Song { get { return m_songModel; } }

  /// <summary>
  /// Only GOOD and PERFECT results score: ceil((1 − AdjustedPctOff) × 10000) times the kick-it-up
  /// multiplier, so 0.25 off at ×2 gives 15000. The event fires for every result, with 0 points for
  /// the others.
  /// </summary>
  public void HandleMoveResult(String moveId, int moveItr, DLResult result) {
    int points = 0;
    if (result.ResultType == DLResultType.GOOD || result.ResultType == DLResultType.PERFECT) {
      points = Mathf.CeilToInt((1.0f - result.AdjustedPctOff) * 10000);
      points *= m_kickItUpModel.ScoreMultiplier;
      m_scoreModel.Points += points;
    }
    if (MoveScoreAdded != null) {
      MoveScoreAdded.Invoke(this, new DLMoveScoreEventArgs(moveId, moveItr, result, points));
    }
  }

  public int Score { get { return m_scoreModel.Points; } }
  public DLScoreModel ScoreModel { get { return m_scoreModel; } }

  /// <summary>
  /// Any other player state leaves the game unchanged.
  /// </summary>
  public void TogglePause() {
    if (m_audioPlayer.State == DLAudioPlayerState.PLAYING) {
      Pause();
    } else if (m_audioPlayer.State == DLAudioPlayerState.PAUSED) {
      Resume();
    }
  }

  /// <summary>
  /// Ignored after game over; Resume has no such guard.
  /// </summary>
  public void Pause() {
    if (!DidGameOver) {
      m_audioPlayer.PauseAudio(true);
      if (Paused != null) {
        Paused(this, EventArgs.Empty);
      }
    }
  }

  public void Resume() {
    m_audioPlayer.PauseAudio(false);
    if (Resumed != null) {
      Resumed(this, EventArgs.Empty);
    }
  }

  public void Restart() {
    ResetGame();
    m_audioPlayer.RestartAudio();
    if (Restarted != null) {
      Restarted(this, EventArgs.Empty);
    }
  }
  
  /// <summary>
  /// Order matters here: the beat time model feeds the builder, and the kick-it-up and feedback
  /// models must exist before ResetGame resets them.
  /// </summary>
  public void Init(DLAudioPlayerModel audioPlayer, AudioClip songClip, SongModel songModel, 
  		DLScoreModel scoreModel, MySilverStarsModel silverStarsModel, DLSongGamePlayData gpData) {
    m_audioPlayer = audioPlayer;
    m_songAudioClip = songClip;
    m_songModel = songModel;
    scoreModel.InitWith(silverStarsModel);
    m_scoreModel = scoreModel;
    m_gamePlayData = gpData;
    m_beatTimeModel = new DLBeatTimeModel(audioPlayer, m_gamePlayData.BPM, m_gamePlayData.FirstBeatOff);
    m_timelineBuilder = new DLChoreographyBuilder(gpData, m_beatTimeModel);
    m_kickItUpModel = new DLKickItUpModel(this);
    m_moveFeedbackModel = new DLMoveFeedbackRingModel();
    ResetGame();
  }
  
  /// <summary>
  /// A NumPlayableBeats of 0 or less means there is no limit; with 64, beat 65 is the first beat
  /// past it.
  /// </summary>
  private bool AfterLastPlayableBeat(int beat) {
    return m_gamePlayData.NumPlayableBeats > 0 && beat > m_gamePlayData.NumPlayableBeats;
  }

  /// <summary>
  /// Builds a new choreography rather than reusing the old one, then zeroes the score and the move
  /// state.
  /// </summary>
  private void ResetGame() {
    m_choreography = m_timelineBuilder.BuildTimeline();
    m_choreography.InitAll();
    m_scoreModel.Points = 0;
    m_onDeckMove = null;
    m_activeMove = null;
    m_firstActiveLevelIndex = -1;
    m_didGameOver = false;
    m_kickItUpModel.Reset();
    m_moveFeedbackModel.ClearRings();
  }

  public void UpdateForTime() {
    if (m_didGameOver) {
      return;
    }
    // The end check runs before the move lookup, and EndGame sets m_didGameOver so that later
    // calls return at once.
    if (m_audioPlayer.IsSongComplete || AfterLastPlayableBeat(CurBeat)) {
      EndGame();
      return;
    }
    float playTime = PlayTime;

    DLMoveRef activeMove;
    DLMoveRef onDeckMove;

    m_choreography.ActiveAndOnDeckMovesAt(playTime, m_kickItUpModel.KickItUpLevel, out activeMove, out onDeckMove);

    UpdateActiveMove(activeMove);
    m_onDeckMove = onDeckMove;
    // An on-deck move that starts past the last playable beat is dropped.
    if (OnDeckMove != null && AfterLastPlayableBeat(OnDeckMove.MoveStartsOnBeat)) {
      m_onDeckMove = null;
    }
  }

  /// <summary>
  /// The flag makes this run only once, so AwardCred and GameCompleted each happen a single time.
  /// </summary>
  private void EndGame() {
    if (!m_didGameOver) {
      m_activeMove = null;
      m_onDeckMove = null;
      m_didGameOver = true;
      this.ScoreModel.AwardCred();
      m_kickItUpModel.Reset();
      if (GameCompleted != null) {
        GameCompleted(this, EventArgs.Empty);
      }
    }
  }

  /// <summary>
  /// Looks up moves at the target level, clears the active one, and clears the on-deck one only if
  /// it starts within 2 beats. At beat 30, a move starting on 32 is cleared while one starting on
  /// 33 stays.
  /// </summary>
  public void KickItUpTo(int level) {
    DLMoveRef activeMove;
    DLMoveRef onDeckMove;
    m_choreography.ActiveAndOnDeckMovesAt(PlayTime, level, out activeMove, out onDeckMove);
    m_moveFeedbackModel.ClearRings();
    if (activeMove != null && activeMove.Index >= 0) {
      m_choreography.ClearMove(activeMove);
    }
    DLMoveModel t = m_choreography.GetMove(onDeckMove);
    if (t != null && t.MoveStartsOnBeat - CurBeat <= 2) {
      m_choreography.ClearMove(onDeckMove);
    }
  }
  
  
  /// <summary>
  /// Refs whose index comes before m_firstActiveLevelIndex are ignored. On a change, the old move
  /// scores its last iteration before MoveItrScored is unhooked, so that final result still reaches
  /// HandleMoveResult.
  /// </summary>
  private void UpdateActiveMove(DLMoveRef newMoveRef) {
    if (newMoveRef != null && newMoveRef.Index < m_firstActiveLevelIndex) {
      return;
    }
    DLMoveModel newActiveMove = m_choreography.GetMove(newMoveRef);
    DLMoveModel oldActiveMove = ActiveMove;
    if (oldActiveMove != newActiveMove) {
      if (oldActiveMove != null) {
        oldActiveMove.GestureScoreAdded -= OnActiveMoveGestureScore;
        oldActiveMove.ScoreMove(oldActiveMove.MoveItrs - 1);
        oldActiveMove.MoveItrScored -= OnMoveItrScored;
      }
      if (newActiveMove != null) {
        newActiveMove.GestureScoreAdded += OnActiveMoveGestureScore;
        newActiveMove.MoveItrScored += OnMoveItrScored;
      }
      m_activeMove = newMoveRef;
    }
  }

  protected void OnActiveMoveGestureScore(object sender, DLGestureScoreEventArgs args) {
    if (ActiveMoveGestureScoreAdded != null) {
      ActiveMoveGestureScoreAdded(this, args);
    }
  }

  protected void OnMoveItrScored(object sender, DLMoveItrScoreEventArgs args) {
    HandleMoveResult(args.MoveId, args.MoveItr, args.Result);
  }

  /// <summary>
  /// Both properties resolve the stored refs through the choreography on each read.
  /// </summary>
  public DLMoveModel OnDeckMove { get { return m_choreography.GetMove(m_onDeckMove); } }
  public DLMoveModel ActiveMove { get {
    return m_choreography.GetMove(m_activeMove);
  } }

  public DLMoveFeedbackRingModel MoveFeedbackRingModel { get { return m_moveFeedbackModel; } }

  public void PlayAudio() {
    m_audioPlayer.SongClip = SongAudioClip;
    m_audioPlayer.PlayAudio();
  }

  public bool DidGameOver { get { return m_didGameOver; } }
  /// <summary>
  /// Checks the same end condition as UpdateForTime, without ending the game.
  /// </summary>
  public bool IsSongComplete { get { return m_audioPlayer.IsSongComplete || AfterLastPlayableBeat(CurBeat); } }
  public bool IsPlaying { get { return m_audioPlayer.IsPlaying; } }
  public bool IsAudioPlaying { get { return m_audioPlayer.IsAudioPlaying; } }

  /// <summary>
  /// The beat timing members forward to m_beatTimeModel.
  /// </summary>
  public float BeatLenSecs { get { return m_beatTimeModel.BeatLenSecs; } }
  public int CurBeat { get { return m_beatTimeModel.CurBeat; } }
  public float BeatStartTime(float beatNum) { return m_beatTimeModel.BeatStartTime(beatNum); }
  public float BeatPerfectTime(float beatNum) { return m_beatTimeModel.BeatPerfectTime(beatNum); }
  public float BeatEndTime(float beatNum) { return m_beatTimeModel.BeatEndTime(beatNum); }
  public float TimeToNextBeatSecs { get { return m_beatTimeModel.TimeToNextBeatSecs; } }
  public float BPM { get { return m_beatTimeModel.BPM; } }
  public float PlayTime { get { return m_beatTimeModel.PlayTime; } }
  public float NonAbsBeatPctOff { get { return m_beatTimeModel.NonAbsBeatPctOff; } }
  public float BeatPctOff { get { return m_beatTimeModel.BeatPctOff; } }
}
