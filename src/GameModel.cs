/*
 * Runs one song session as a mode machine. Awake loads the song, sends analytics tags, picks
 * challenge or solo performance mode and sets the mode to Intro. OnVenueIntroFinished starts the
 * countdown, and UpdateCountdown starts the song and switches to Playing. The song-ended event
 * moves the session to PostGame, and UpdatePostGame saves results and moves it to Leaving. Update
 * dispatches on currentGameMode each frame unless Paused. Pausing stores the interrupted mode so
 * that resuming either returns to post-game or reruns the countdown. The component registers
 * itself on GameModelService in Awake and clears it in OnDisable, and LL2ScoreModel looks it up
 * there.
 */
using UnityEngine;

public class GameModel : MonoBehaviour, IVenueIntroFinishedHandler, ITouchEventSubscriber, IModel
{
	public LL2SongModel songModel;
	public LL2SongModel SongModel
	{
		get { return songModel; }
	}

	public LL2ScoreModel scoreModel;
	public LL2ScoreModel ScoreModel
	{
		get { return scoreModel; }
	}
	public PackedSprite m_LoadingCircleIntro; 	
	
	public DifficultyModel difficultyModel;
	
	public BeatGameModel beatGameModel;
	public BeatGameModel BeatGameModel
	{
		get { return beatGameModel; }
	}
	public LyricGameModel lyricGameModel;
	public LyricGameModel LyricGameModel
	{
		get { return lyricGameModel; }
	}
	
	public DifficultyLevelConfig DifficultyLevel
	{
		get { return difficultyModel.CurrentLevelConfig; }
	}
	
	public Camera mainCamera;
	public float lyricGameCameraSize;
	public float beatGameCameraSize;
	public float cameraZoomSpeed;
	
	public bool challengePreviousBestTEST;
	
	public AvatarModel playerAvatar;
	public CountdownView countdownView;
	public float countdownSeconds;
	
	public PostGamePresenter postGame;
	
	public LightTrussView lightTruss;
	
	/// <summary>
	/// Seconds of play with no held touch before the inactivity pause notification is sent;
	/// compared with a timer built from summed Time.deltaTime.
	/// </summary>
	public float m_TimeOutThreshold;
	
	private SongMode currentSongMode;
	private GameMode currentGameMode;
	public GameMode CurrentGameMode
	{
		get{ return currentGameMode; }
	}
	
	public GameObject m_gamePlay;

	public GameObject m_BlackCover;
	
	private GameMode previousGameMode;
	
	/// <summary>
	/// Real-time moment (Time.realtimeSinceStartup, so unaffected by time scale) at which the
	/// countdown ends; -1 tells UpdateCountdown to begin a fresh full countdown on its next run.
	/// </summary>
	private float countdownFinishTime;
	
	private bool m_Paused = false;
	public bool Paused
	{ 
		get { return m_Paused; }
		set { m_Paused = value; }
	}
	
	/// <summary>
	/// Seconds since the last held touch during Playing, reset on resume and when the countdown
	/// finishes.
	/// </summary>
	private float m_TimeOutTimer;
	
	private IChallengesModel ChallengesModel
	{
		get { return ServiceLocator.Get.GetService<IChallengesModel>(); }
	}
	
	private PerformanceModel PerformanceModel
	{
		get { return ServiceManager.GetService<PerformanceModel>(); }
	}
	
	private MySilverStarsModel MySilverStarsModel
	{
		get { return ServiceLocator.Get.GetService<MySilverStarsModel>(); }
	}

	private void Awake()
	{
		m_BlackCover.active = false;

		// Other components such as LL2ScoreModel find this instance through the service, so it
		// must be set before they first ask for it.
		ServiceManager.GetService<GameModelService>().GameModel = this;
		
		currentSongMode = SongMode.None;
		
		beatGameModel.gameObject.SetActiveRecursively(false);
		lyricGameModel.gameObject.SetActiveRecursively(false);
		
		lightTruss.Active = false;
		
		// The tiny far clip plane keeps the scene from rendering until OnVenueIntroFinished
		// restores it to 1000.
		mainCamera.farClipPlane = .01f;
		
		// Subscribed once here; OnSongEnded unsubscribes itself, so the handler runs at most once
		// per session.
		SongModel.SongEndedEvent += OnSongEnded;
		SongModel.Song = ServiceLocator.Get.GetService<LL2GamePlayModel>().GamePlayData;
		SongModel.Song.Difficulty = DifficultyLevel.level;
		string difficultytag = "Difficulty: " + DifficultyLevel.level.ToString();
		ServiceLocator.Get.GetService<LocalyticsFacade>().TagEvent(difficultytag);
		Venue songVenue = (Venue)PlayerPrefs.GetInt("SelectedVenue");
		string venuetag = "Venue: " + songVenue.ToString();
		ServiceLocator.Get.GetService<LocalyticsFacade>().TagEvent(venuetag);
		
		string songTag = "Start: " + SongModel.Song.Title + " - " + SongModel.Song.Artist;
		Debug.Log("[" + Time.time + "] - " + this.GetType() + "::Awake() - Localytics Event: " + songTag);
		ServiceLocator.Get.GetService<LocalyticsFacade>().TagEvent(songTag);
		
		// When enabled, the first challenge whose song id and difficulty level match the loaded
		// song is selected, replacing any prior selection.
		if (challengePreviousBestTEST)
		{
			foreach (Challenge challenge in ChallengesModel.Challenges)
			{
				if (challenge.Data.SongId == songModel.Song.SongId && challenge.Data.Level == DifficultyLevel.level)
				{
					ChallengesModel.SelectedChallenge = challenge;
					break;
				}
			}
		}
		
		// The selected challenge is consumed: its data goes to PerformanceModel and the selection
		// is cleared, so a later session starts solo unless another challenge is chosen.
		if (ChallengesModel.SelectedChallenge != null)
		{
			PerformanceModel.ChallengeData = ChallengesModel.SelectedChallenge.Data;
			PerformanceModel.Mode = PerformanceMode.Challenge;
			ChallengesModel.SelectedChallenge = null;
			Debug.Log(string.Format("Loaded challenge data - Score: {0} Stars: {1}", PerformanceModel.ChallengeData.Score, PerformanceModel.ChallengeData.Stars));
		}
		else
		{
			PerformanceModel.Mode = PerformanceMode.Solo;
		}
		
		currentGameMode = GameMode.Intro;
	}
	
	/// <summary>
	/// Undoes Awake's setup. Unity objects destroyed in the same teardown compare equal to null,
	/// which is why each reference is checked first.
	/// </summary>
	private void OnDisable()
	{
		currentSongMode = SongMode.None;
		
		if (beatGameModel != null)
		{
			beatGameModel.gameObject.SetActiveRecursively(false);
		}
		if (lyricGameModel != null)
		{
			lyricGameModel.gameObject.SetActiveRecursively(false);
		}
		if (scoreModel != null)
		{
			scoreModel.gameObject.SetActiveRecursively(false);
		}
		
		if (PerformanceModel != null)
		{
			PerformanceModel.Mode = PerformanceMode.Solo;
		}
		
		ServiceManager.GetService<GameModelService>().GameModel = null;
	}
	
	/// <summary>
	/// Setting Paused mode after DoPauseCommon matters, because DoPauseCommon stores the mode being
	/// interrupted. If Paused were stored instead, a pause during post-game would resume into a
	/// countdown.
	/// </summary>
	public void OnInternalPause(bool pause)
	{
		DoPauseCommon(pause);
		
		if(pause)
		{
			playerAvatar.Pause();
			currentGameMode = GameMode.Paused;		
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Ignored during post-game and leaving. When the app comes back to the foreground, only the
	/// song and avatar are paused here; Paused and the game mode are left unchanged.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (this.IsShowingPostGame())
		{
			return;
		}
		
		if (pause)
		{
		}
		else
		{
			SongModel.Pause();
			playerAvatar.Pause();
		}
	}
	
	private void HidePauseButton()
	{
		m_gamePlay.GetComponent<LL2GamePlayView>().ShowPause(false);				
	}
	
	private void ShowPauseButton()
	{
		m_gamePlay.GetComponent<LL2GamePlayView>().ShowPause(true);				
	}
	
	/// <summary>
	/// previousGameMode is the mode current when pausing, so the switch below sees the mode the pause
	/// interrupted.
	/// </summary>
	private void DoPauseCommon(bool pause)
	{
		Paused = pause;
		
		if (pause)
		{
			// Stored before anything changes so that the resume branch below sees the mode the
			// pause interrupted.
			previousGameMode = CurrentGameMode;
			SongModel.Pause();
			beatGameModel.Pause();
			lyricGameModel.Pause();
			scoreModel.Pause();
			postGame.Paused = true;
			countdownView.CrowdAudio.Stop();
			
			HidePauseButton();
		}
		else
		{
			postGame.Paused = false;
			m_TimeOutTimer = 0f;
			// A pause during PostGame resumes directly. Any other mode, such as Playing, restarts
			// a full countdown, and the countdown's end then calls SongModel.Play and resumes the
			// sub-models.
			switch (previousGameMode)
			{
			case GameMode.PostGame:
				currentGameMode = previousGameMode;
				playerAvatar.Resume();
				beatGameModel.Resume();
				lyricGameModel.Resume();
				scoreModel.Resume();
				break;
			default:
				countdownFinishTime = -1;
				currentGameMode = GameMode.Countdown;
				break;
			}
		}
	}

	
	private void Start()
	{
		playerAvatar.LoadConfiguration();
	}
	
	private void Update()
	{		
		// While paused, nothing advances, including the camera zoom.
		if (Paused)
		{
			return;
		}
		
		switch (currentGameMode)
		{
		case GameMode.Countdown:
			UpdateCountdown();
			break;
		case GameMode.Playing:
			UpdateTimeOutTimer();
			UpdateGameplay();
			break;
		case GameMode.PostGame:
			UpdatePostGame();
			break;
		default:
			break;
		}
		
		UpdateCameraSize();
	}
	
	public bool IsShowingPostGame()
	{
		// Leaving counts as post-game so that OnApplicationPause keeps ignoring focus changes
		// while the next screen loads.
		return (currentGameMode == GameMode.PostGame || currentGameMode == GameMode.Leaving);
	}
	
	private void UpdateTimeOutTimer() 
	{
		m_TimeOutTimer += Time.deltaTime;
		
		// Any touch still down (not ended or canceled) resets the timer, so only a stretch with no
		// finger on screen builds it up.
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				m_TimeOutTimer = 0;
			}
		}
		
		// Once over the threshold, the notification is dispatched every frame until a touch resets
		// the timer or something sets Paused.
		if (m_TimeOutTimer >= m_TimeOutThreshold && !Paused)
		{
			NotificationBus.Get.Dispatch(LLNotifications.PAUSE_GAME_PLAYER_INACTIVE);
		}
	}
	
	public void OnVenueIntroFinished()
	{
		Debug.Log("GameModel.OnVenueIntroFinished()");
		// Enables only the game matching currentSongMode. UpdateGameplay later switches the games
		// whenever SongModel.SongMode changes.
		beatGameModel.gameObject.SetActiveRecursively(currentSongMode == SongMode.Beat);
		lightTruss.Active = currentSongMode == SongMode.Beat;
		lyricGameModel.gameObject.SetActiveRecursively(currentSongMode == SongMode.Lyric);
		mainCamera.farClipPlane = 1000;
		// The countdown starts from the real time at which the intro finished.
		countdownFinishTime = Time.realtimeSinceStartup + countdownSeconds;
		m_LoadingCircleIntro.Hide(true);
		currentGameMode = GameMode.Countdown;
	}
	
	private void UpdateCountdown()
	{
		// The -1 sentinel set on resume becomes a full countdown measured from now.
		if (countdownFinishTime < 0)
		{
			countdownFinishTime = Time.realtimeSinceStartup + countdownSeconds;
		}
		
		if (Time.realtimeSinceStartup < countdownFinishTime)
		{
			countdownView.Count = countdownFinishTime - Time.realtimeSinceStartup;
			
			if (!this.countdownView.CrowdAudio.isPlaying)
			{
				this.countdownView.CrowdAudio.Play();
			}
		}
		else
		{
			// Countdown over: recording starts with the avatar's config, the song plays, and every
			// sub-model resumes in the same frame that the mode becomes Playing.
			ShowPauseButton();
			Debug.Log("GameModel.UpdateCountdown() - Finished");
			countdownView.Count = 0;
			countdownView.CrowdAudio.Stop();
			
			PerformanceModel.StartRecording(playerAvatar.Config);
			SongModel.Play();
			currentGameMode = GameMode.Playing;
			playerAvatar.Resume();
			beatGameModel.Resume();
			lyricGameModel.Resume();
			scoreModel.Resume();
			m_TimeOutTimer = 0f;
		}
	}
	
	private void UpdateGameplay()
	{
		// Compares against the song's current section each frame and toggles the beat or lyric
		// game only on a change.
		if (currentSongMode != SongModel.SongMode)
		{
			Debug.Log(string.Format("GameModel.UpdateGameplay() - SongMode changing from {0} to {1}", currentSongMode, SongModel.SongMode));
			currentSongMode = SongModel.SongMode;
			beatGameModel.gameObject.SetActiveRecursively(currentSongMode == SongMode.Beat);
			lightTruss.Active = currentSongMode == SongMode.Beat;
			lyricGameModel.gameObject.SetActiveRecursively(currentSongMode == SongMode.Lyric);
		}
	}
	
	private void UpdateCameraSize()
	{
		if (currentGameMode == GameMode.Playing || currentGameMode == GameMode.PostGame)
		{
			float currentSize = mainCamera.orthographicSize;
			// Playing uses the beat size unless the song is in a lyric section. PostGame always
			// zooms to the lyric size.
			float targetSize = currentGameMode == GameMode.Playing && currentSongMode != SongMode.Lyric ? beatGameCameraSize : lyricGameCameraSize;
			
			if (currentSize != targetSize)
			{
				// The zoom steps cameraZoomSpeed units per second toward the target and is clamped
				// so it never overshoots. For example, with size 5, target 6, speed 2 and
				// deltaTime 0.6, the step is 1.2, and clamping gives exactly 6.
				float changeAmount = Time.deltaTime * (currentSize < targetSize ? cameraZoomSpeed : -cameraZoomSpeed);
				mainCamera.orthographicSize = changeAmount > 0 ? Mathf.Clamp(currentSize + changeAmount, currentSize, targetSize) :
					Mathf.Clamp(currentSize + changeAmount, targetSize, currentSize);
			}
		}
	}
	
	private void UpdatePostGame()
	{
		HidePauseButton();
		// Runs each PostGame frame until the post-game presenter reports it is finished; the
		// switch to Leaving at the end makes the save-and-leave steps run only once.
		if (postGame.Finished)
		{
			// Silver stars are credited only when the server reachability check passes; the score
			// is saved either way.
			if (ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
			{
				MySilverStarsModel.AddQty(scoreModel.SilverStars);
			}
			
			LL2GamePlayModel gamePlayModel = ServiceLocator.Get.GetService<LL2GamePlayModel>();
			gamePlayModel.Score.Points = scoreModel.PointsWithBonuses;
			gamePlayModel.Score.Stars = scoreModel.Stars;
			
			ServiceLocator.Get.GetService<SongLibraryModel>().SaveResult(gamePlayModel);
			
			LL2SongResultsModel songResultsModel = ServiceLocator.Get.GetService<SongResultsModel>() as LL2SongResultsModel;
			StartCoroutine(songResultsModel.LoadCoroutine());

			m_LoadingCircleIntro.Hide(false);
			m_LoadingCircleIntro.PlayAnim(0);
			
			// unload to make space for preload of next screen's texturesandmeshes
			ServiceLocator.Get.GetService<AvatarClosetModel>().UnLoadAllItemsBut(new int[0]);
			
			NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_PREPARE_ADS);
			
			m_BlackCover.active = true;
			NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_COMPLETE);
			
			currentGameMode = GameMode.Leaving;
		}
	}
	
	private void OnSongEnded(LL2SongModel songModel)
	{
		// Unsubscribing first keeps a repeated song-ended event from reprocessing the end of the
		// song.
		SongModel.SongEndedEvent -= OnSongEnded;
		Debug.Log(string.Format("Song Ended - {0} Score: {1} Stars: {2}", songModel, scoreModel.Points, scoreModel.Stars));
		
		PerformanceModel.SaveRecording();
		
		// Send a challenge for this song if enabled.
		if (challengePreviousBestTEST)
		{
			ChallengesModel.SendChallenge(new Challenge("Anonymous", PerformanceModel.PerformanceData));
		}
		
		currentSongMode = SongMode.None;
		
		beatGameModel.gameObject.SetActiveRecursively(false);
		lyricGameModel.gameObject.SetActiveRecursively(false);
		scoreModel.gameObject.SetActiveRecursively(false);
		
		PerformanceModel.Mode = PerformanceMode.Solo;
		
		// The avatar's bonus must be set before post-game begins so that PointsWithBonuses and
		// SilverStars include it.
		ScoreModel.TotalScoreItemsBonus = playerAvatar.TotalScoreBonus; 
		
		NotificationBus.Get.Dispatch(LLNotifications.IN_GAME_PAUSE_HIDE_BUTTON, true);
		
		// Switch to post-game mode.
		currentGameMode = GameMode.PostGame;
		postGame.Begin();
	}
	
	public void Restart()
	{
	}
	
#region ITouchEventSubscriber implementation
	
	public void OnTouchEvent(TouchArea sender, TouchInfo info)
	{
	}
	
#endregion
}
