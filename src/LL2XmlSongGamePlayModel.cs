/*
 * Loads and holds the song being played. PrepareToPlay and PlayChallenge clear the previous state,
 * store the song and call Load, which runs DoLoadCoroutine. That coroutine loads the audio and
 * then the gameplay data, fails if either load fails, and otherwise stores both with a fresh
 * score. Pause, Resume and Restart act on the scene GameModel passed to InitWith and then raise
 * their events, which the gameplay and pause-menu presenters listen to.
 */
using UnityEngine;
using System.Collections;

public class LL2XmlSongGamePlayModel : AbstractCoLoadableModel, GamePlayModel, LL2GamePlayModel
{
	public event System.EventHandler Paused;
	public event System.EventHandler Resumed;
	public event System.EventHandler Restarted;
	public event System.EventHandler PausedForInactivity;
	public event System.EventHandler PrepareToPlayBegin;

	public float m_songPlayTime;
	public float m_lastTouchTime;
	
	private AudioClip m_audio;
	private LibrarySongModel m_song;
	private LL2GamePlayScoreModel m_score;
	private LL2ReadOnlySong m_gamePlayData;
	private bool m_pausedForInactivity = false;
	private GameModel m_sceneModel;

	public void InitWith(GameModel sceneModel)
	{
		m_sceneModel = sceneModel;
	}
	
	public void Cleanup()
	{
		m_sceneModel = null;
	}

	public bool IsPausedForInactivity
	{
		get
		{
			return m_pausedForInactivity;
		}	
	}
	
	public LibrarySongModel Song
	{
		get
		{
			return m_song;
		}	
	}
	
	public AudioClip Audio
	{
		get
		{
			return m_audio;
		}
	}
	
	/// <summary>
	/// Audio is stored only after both loads succeed, so this becomes true only for a fully loaded
	/// song.
	/// </summary>
	public bool IsReadyToPlay
	{
		get
		{
			if(Audio == null)
			{
				return false;
			}
			else
			{
				return true;
			}
			
		}
	}
	
	public float SongPlayTime
	{
		get
		{
			return m_songPlayTime;
		}
		set
		{
			m_songPlayTime = value;
		}			
	}
	
	public float LastTouchTime
	{
		get
		{
			return m_lastTouchTime;
		}
		set
		{
			m_lastTouchTime = value;
		}		
	}
	
	public ISong GamePlayData
	{
		get
		{
			return m_gamePlayData;
		}
	}
	
	protected override void DoUnload()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::DoUnload()");
		// Along with the song data, this clears the difficulty and the challenges service's
		// selected challenge.
		m_audio = null;
		m_pausedForInactivity = false;
		m_score = null;
		m_song = null;
		m_gamePlayData = null;
		m_songPlayTime = 0.0f;
		m_lastTouchTime = 0.0f;
		Difficulty = null;
		ServiceLocator.Get.GetService<IChallengesModel>().SelectedChallenge = null;
	}

	public void PrepareToPlay(LibrarySongModel song)
	{
		// Calls made while a load is running are ignored, so the song being loaded is kept.
		if(IsLoadInProgress)
		{
			return;
		}
		
		if(PrepareToPlayBegin != null)
		{
			PrepareToPlayBegin(this, System.EventArgs.Empty);	
		}
		
		Debug.Log("[" + Time.time + "] " + GetType() + "::PrepareToPlay '" + song.Title + "'");
		// Unload must come before assigning m_song because DoUnload sets m_song to null.
		Unload();
		Debug.Log("[" + Time.time + "] " + GetType() + "::PrepareToPlay() - m_song set.");
		m_song = song;
		Load();
    }

	public void PrepareToPlay(LibrarySongModel song, DifficultyLevelModel curDifficulty)
	{
		PrepareToPlay(song);
		// Set after PrepareToPlay because the Unload inside it clears Difficulty. A difficulty set
		// earlier would be wiped.
		Difficulty = curDifficulty;
	}

	public void PlayChallenge(MultiplayerChallengeModel challenge, LibrarySongModel song)
	{
		if(IsLoadInProgress)
		{
			return;
		}

		Unload();

		Debug.Log("[" + Time.time + "] " + GetType() + "::PrepareToPlay() - m_song set.");
		m_song = song;
		Difficulty = new DifficultyLevelModel((int)challenge.Challenge.Data.Level, true, 0, 0);
		// Set after Unload, since DoUnload clears the selected challenge.
		ServiceLocator.Get.GetService<IChallengesModel>().SelectedChallenge = challenge.Challenge;
		Load();
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		// Restores Time.timeScale to 1 and clears the inactivity flag before loading.
		Pause(false);

		LoadResult<AudioClip> loadResult = new LoadResult<AudioClip>();
		
		yield return StartCoroutine(m_song.LoadAudio(loadResult));

		if(!loadResult.IsLoaded)
		{
			// Uses the loader's message when it gave one, otherwise a message naming the song.
			string error = loadResult.ErrorMessage ?? "Failed to load audio for song " + m_song.Title;
			LoadFail(ErrorType.FAIL, error);
			yield break;
		}

		LoadResult<LL2ReadOnlySong> gamePlayDataRes = new LoadResult<LL2ReadOnlySong>();

		yield return StartCoroutine(m_song.LoadGameplayData(gamePlayDataRes));

		if(!gamePlayDataRes.IsLoaded)
		{
			Debug.LogWarning("GamePlayModel::PrepareToPlay: + "+m_song.Title+" load words and music failed");
			LoadFail(ErrorType.FAIL, "Failed to load lyric data for " + m_song.Title);
			yield break;
		}
	
		// Fields are filled only after both loads succeed. A failure leaves them null, as Unload
		// left them.
		m_audio = loadResult.LoadedObject;
		m_score = new LL2GamePlayScoreModel();
		m_gamePlayData = gamePlayDataRes.LoadedObject;
		
		ResetScore();
		
		ServiceLocator.Get.GetService<SongResultsModel>().Unload();

		LoadSuccess();
	}
	
	public void ResetScore()
	{
		m_score = new LL2GamePlayScoreModel();
	}
	
	public void TogglePause()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::TogglePause()");
		// Reads the scene model's pause state, so InitWith must have been called first.
		if(!m_sceneModel.Paused)
		{
			Pause();	
		}
		else
		{
			Resume();
		}
	}
	
	public void Pause()
	{
		m_sceneModel.OnInternalPause(true);
		if(Paused != null)
		{
			Paused(this, System.EventArgs.Empty);
		}
	}
	
	public void Resume()
	{
		m_sceneModel.OnInternalPause(false);
		
		if(Resumed != null)
		{
			Resumed(this, System.EventArgs.Empty);
		}
	}
	
	public void Restart()
	{
		m_sceneModel.Restart();

		if(Restarted != null)
		{
			Restarted(this, System.EventArgs.Empty);
		}
	}
	
	public void PauseForInactivity()
	{
		if(PausedForInactivity != null)
		{
			PausedForInactivity(this, System.EventArgs.Empty);
		}
		
		// The event is raised before the flag is set, so handlers still read IsPausedForInactivity
		// as false.
		m_pausedForInactivity = true;
	}
	
	public void Pause(bool tf)
	{
		if(!tf)
		{
			m_pausedForInactivity = false;
		}
		
		// Pause(true) sets timeScale to 0, freezing scaled time, and Pause(false) sets it back to
		// 1.
		Time.timeScale = tf ? 0.0f : 1.0f;
	}
	
	public DifficultyLevelModel Difficulty
	{
		get; set;
	}
	
	public ScoreModel Score
	{
		get
		{
			return m_score;
		}
	}
}
