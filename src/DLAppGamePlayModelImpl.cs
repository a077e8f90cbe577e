/*
 * Holds the state of one song's play session: the song, its audio clip, the parsed gameplay data,
 * a fresh score and difficulty, and play and touch timers. PrepareToPlay unloads the previous
 * session, stores the new song and starts loading, which runs DoLoadCoroutine. That coroutine
 * unpauses the game, then loads the audio and then the gameplay data, stopping with LoadFail at
 * the first failure. Only when both loads succeed does it create the score and difficulty, unload
 * the results model and call LoadSuccess. Pausing works through Unity's Time.timeScale, so it
 * scales game time for the whole scene.
 */
using System; 
using System.Collections; 
using UnityEngine; 
 
public class DLAppGamePlayModelImpl :AbstractCoLoadableModel, SongStarsModel, GamePlayModel, DLAppGamePlayModel { 
    /// <summary>
    /// Public fields behind SongPlayTime and LastTouchTime; DoUnload zeroes both, and nothing in
    /// this class advances them.
    /// </summary>
    public float m_songPlayTime = 0.0f; 
    public float m_lastTouchTime = 0.0f; 
 
    private DLSongGamePlayData m_gamePlayData; 
    private AudioClip m_audio; 
    private LibrarySongModel m_song; 
    private DLScoreModel m_score; 
    private bool m_pausedForInactivity; 
 
    private DifficultyLevelModel m_Difficulty; 
 
 
    public event EventHandler PrepareToPlayBegin; 
 
 
 
 
    public bool IsPausedForInactivity { 
        get { 
            return m_pausedForInactivity; 
        } 
    } 
     
    public LibrarySongModel Song { 
        get { 
            return m_song; 
        } 
    } 
     
    public AudioClip Audio { 
        get { 
            return m_audio; 
        } 
    } 
     
    /// <summary>
    /// Readiness is judged by the audio clip alone, which is stored before the gameplay data is
    /// loaded.
    /// </summary>
    public bool IsReadyToPlay { 
        get { 
            if (Audio == null) { 
                return false; 
            } 
            return true; 
        } 
    } 
     
    public float SongPlayTime { 
        get { 
            return m_songPlayTime;                    
        } 
         
        set { 
            m_songPlayTime = value; 
        } 
    } 
     
    public float LastTouchTime { 
        get { 
            return m_lastTouchTime; 
        } 
        set { 
            m_lastTouchTime = value; 
        } 
    } 
         
    public DLSongGamePlayData GamePlayData { 
        get { 
            return m_gamePlayData; 
        } 
    } 
     
     
    /// <summary>
    /// Clears the song, audio, gameplay data, score and difficulty, zeroes both timers and the
    /// inactivity flag; Stars is left unchanged.
    /// </summary>
    protected override void DoUnload() { 
        m_audio = null; 
        m_pausedForInactivity = false; 
        m_score = null; 
        m_Difficulty = null; 
        m_song = null; 
        m_songPlayTime = 0.0f; 
        m_lastTouchTime = 0.0f; 
        m_gamePlayData = null; 
    } 
     
     
    public void PrepareToPlay(LibrarySongModel song) { 
        Debug.Log(" [" + Time.time + "] PrepareToPlay - " + song.Title + " - " + song.Artist); 
        // Unloading before the song is stored keeps DoUnload from clearing the new song, which
        // DoLoadCoroutine then reads through m_song.
        Unload(); 
        m_song = song; 
        Load(); 
    } 
         
    /// <summary>
    /// Pause(false) comes first so a time scale of 0 left from a previous session, and the
    /// inactivity flag, are cleared before loading.
    /// </summary>
    protected override IEnumerator DoLoadCoroutine() { 
        //// Pause the game! ////  
        Pause(false); 
         
        // Load Audio 
        LoadResult<AudioClip> songLoadResult  = new LoadResult<AudioClip>(); 
        // Each step yields until its nested coroutine finishes, then checks the LoadResult; when
        // the loader gives no message, the error falls back to one naming the song title.
        yield return StartCoroutine (m_song.LoadAudio(songLoadResult)); 
        if (songLoadResult.IsLoaded) { 
            m_audio    =     songLoadResult.LoadedObject; 
        } 
        else { 
            var error = songLoadResult.ErrorMessage ?? "Failed to load audio for song "+m_song.Title; 
            LoadFail (ErrorType.FAIL, error); 
            yield break; 
        } 
         
        // Load gameplay 
        LoadResult<DLSongGamePlayData> gamePlayLoadResult = new LoadResult<DLSongGamePlayData>(); 
        yield return StartCoroutine (m_song.LoadGameplayData<DLSongGamePlayData>(gamePlayLoadResult)); 
        if (gamePlayLoadResult.IsLoaded) { 
            m_gamePlayData  =   gamePlayLoadResult.LoadedObject; 
        } 
        else { 
            var error = gamePlayLoadResult.ErrorMessage ?? "Failed to load game for song "+m_song.Title; 
            LoadFail (ErrorType.FAIL, error); 
            yield break; 
        } 
         
        // Score and difficulty are created only after both loads succeed, with the same arguments
        // ResetScore uses.
        m_score = new DLScoreModel(); 
        m_Difficulty = new DifficultyLevelModel(0, true, 50, 0);
         
        // Clears the results of any previous round before success is reported.
        ServiceLocator.Get.GetService<SongResultsModel>().Unload();
        LoadSuccess(); 
    } 
     
    public int Stars { get; set; } 
     
    /// <summary>
    /// Starts a new score and difficulty without reloading the audio or gameplay data.
    /// </summary>
    public void ResetScore() { 
        m_score = new DLScoreModel(); 
        m_Difficulty = new DifficultyLevelModel(0, true, 50, 0);
    } 
     
    /// <summary> 
    /// Pauses the game and sets that the pause came from input inactivity 
    /// </summary> 
    public void PauseForInactivity() { 
        Pause(true); 
        // The flag is set after Pause(true), which never clears it; only Pause(false) resets it.
        m_pausedForInactivity = true; 
    } 
     
    public void Pause(bool tf) { 
        if(!tf) { 
            m_pausedForInactivity = false; 
        } 
        // A scale of 0 stops Time.deltaTime-driven motion, and a scale of 1 restores normal speed.
        Time.timeScale = (tf ? 0.0f : 1.0f); 
    } 
     
    public DifficultyLevelModel Difficulty { 
        get { return m_Difficulty; } 
        set { m_Difficulty = value; } 
    } 
     
    public ScoreModel Score { 
        get { 
            return m_score; 
        } 
    } 
} 
