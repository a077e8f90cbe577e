using System;
using UnityEngine;

/// <summary>
/// Central gameplay model; Song and Audio stay unavailable until IsReadyToPlay is true.
/// </summary>
public interface GamePlayModel : CoLoadableModel
{
    event EventHandler PrepareToPlayBegin;
    /// <summary>
    /// Separate from a plain pause, so code can tell a pause for inactivity from one the user asked
    /// for.
    /// </summary>
    bool IsPausedForInactivity { get; }
    
    /**
     * Returns the song which will be played.
     * The song is only available after it is completely ready to play.
     */
    LibrarySongModel Song { get; }
        
    /**
     * Returns the audio which will be played.
     * The audio is only available after it is completely ready to play.
     */
    AudioClip Audio { get; }

    /**
     * Returns true if the game is loaded and ready to begin playing.
     * A loaded song will be completely downloaded and ready to play.
     * You may want to check that the song is loaded before beginning to play with
     * PrepareToPlay().
     * NOTE: If the song is NOT loaded, PrepareToPlay() will start asynch downloading
     * and notify progress.
     */
    bool IsReadyToPlay { get; }
    
    /**
     * Returns the current time in sec since the song has begun to play.
     * The time is not up to date each frame - rather it is set when the song begins playing and
     * then continually updated as the song progresses.  Thus time is released from Unity's 
     * Update() or FixedUpdate() routines that run continuously.
     */
    float SongPlayTime { get;set; }
    
    /**
     * The time that the user last touched the screen.
     */
    float LastTouchTime { get;
        // Setter is public so input handlers can record touches; inactivity pausing can compare
        // against this value.
        set; }

    DifficultyLevelModel Difficulty { get; set; }

    ScoreModel Score { get; }

    /// <summary>
    /// If the song is not ready, this starts an asynchronous download instead of playing at once,
    /// and PrepareToPlayBegin is raised.
    /// </summary>
    void PrepareToPlay(LibrarySongModel song);

    void ResetScore();

    void PauseForInactivity();

    /// <summary>
    /// One boolean covers both directions: true pauses and false resumes.
    /// </summary>
    void Pause(bool tf);
}

/// <summary>
/// Gameplay events that other systems listen for.
/// </summary>
public enum GamePlayNotifications
{
    SONG_COMPLETE,
    SONG_PREPARE_ADS
}
