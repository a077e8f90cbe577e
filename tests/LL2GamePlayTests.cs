using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The LL2 game play scene: a library song played through the scene's game model on the frame
/// clock, with touches and a shake given through the engine, and the game server stand-in.
/// </summary>
public class LL2GamePlayTests : SceneKit
{
	/// <summary>
	/// Easy has one word, Medium four on one screen. A beat comes first, then the words, then three
	/// beats; times are in ms.
	/// </summary>
	const string SONG = @"<song songid=""42"" title=""Shake It"" artist=""The Testers"" length=""12"">
		<difficulty><word startTime=""3000"" duration=""300"" loc=""0,0,0"" map=""1""><part duration=""300"" active=""true"">Easy</part></word></difficulty>
		<difficulty>
			<word startTime=""3000"" duration=""300"" loc=""0,150,0"" map=""1""><part type=""tap"" duration=""300"" active=""true"">Missed</part></word>
			<word startTime=""3500"" duration=""300"" loc=""0,100,0"" map=""2""><part type=""tap"" duration=""300"" active=""true"">On</part></word>
			<word startTime=""4000"" duration=""300"" loc=""0,50,0"" map=""3""><part type=""swipe"" duration=""300"" length=""20"" active=""true"">Swiped</part></word>
			<word startTime=""4500"" duration=""300"" loc=""0,0,0"" map=""4""><part type=""tap"" duration=""300"" active=""true"">Late</part></word>
		</difficulty>
		<beats><beat startTime=""1000"" hitType=""0""/><beat startTime=""9000"" hitType=""0""/><beat startTime=""9500"" hitType=""0""/><beat startTime=""10000"" hitType=""0""/></beats>
	</song>";

	/// <summary>
	/// Medium has a word on the first screen and two on the second, from 6000 and 8000 ms.
	/// </summary>
	const string TWO_SCREENS = @"<song songid=""43"" title=""Two Screens"" artist=""The Testers"" length=""10"">
		<difficulty><word startTime=""3000"" duration=""300"" loc=""0,0,0"" map=""1""><part duration=""300"" active=""true"">Easy</part></word></difficulty>
		<difficulty>
			<word startTime=""3000"" duration=""300"" loc=""0,0,0"" map=""1""><part type=""tap"" duration=""300"" active=""true"">First</part></word>
			<word startTime=""6000"" duration=""300"" screen=""1"" loc=""0,100,0"" map=""2""><part type=""tap"" duration=""300"" active=""true"">Next</part></word>
			<word startTime=""8000"" duration=""300"" screen=""1"" loc=""0,0,0"" map=""3""><part type=""tap"" duration=""300"" active=""true"">Later</part></word>
		</difficulty>
		<beats><beat startTime=""1000"" hitType=""0""/></beats>
	</song>";

	/// <summary>
	/// The avatar's body, head, hair and items are 3D prefabs with animation controllers, not built
	/// here: this avatar keeps the default look.
	/// </summary>
	class Avatar : AvatarModel
	{
		public override void LoadConfiguration() { Config = null; }
	}

	/// <summary>
	/// Runs frames until done, which must come within the kit's time.
	/// </summary>
	private static new void RunUntil(Func<bool> done)
	{
		SceneKit.RunUntil(done);
		Assert.True(done());
	}

	/// <summary>
	/// An object holding T, with T's fields set before it wakes, as a scene holds it.
	/// </summary>
	private static T Add<T>(string name, Transform parent = null, Action<T> set = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.active = false;
		go.transform.parent = parent;
		T c = go.AddComponent<T>();
		if (set != null)
		{
			set(c);
		}
		go.active = true;
		return c;
	}

	/// <summary>
	/// A prefab, kept inactive so that the engine doesn't run it. Its copies start inactive too, so
	/// only those that the code activates (cue card parts) run; effects and beat sprites don't.
	/// </summary>
	private static T Prefab<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.active = false;
		return go.AddComponent<T>();
	}

	private static OutlinedText Outlined(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		go.transform.parent = parent;
		foreach (string text in new[] { "innerText", "outlineText" })
		{
			GameObject child = new GameObject(text);
			child.transform.parent = go.transform;
			child.AddComponent<TextMesh>();
			child.AddComponent<MeshRenderer>();
		}
		OutlinedText outlined = go.AddComponent<OutlinedText>();
		outlined.innerMaterial = new Material();
		outlined.outlineMaterial = new Material();
		go.active = true;
		return outlined;
	}

	/// <summary>
	/// A cue card part: its card, bridge and halo sprites and its text, with a touch area that
	/// tells it of touches beginning and moving on it.
	/// </summary>
	private static CueCardPart PartPrefab()
	{
		CueCardPart part = Prefab<CueCardPart>("part");
		GameObject go = part.gameObject;
		PackedSprite[] sprites = new PackedSprite[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject child = new GameObject("sprite " + i);
			child.transform.parent = go.transform;
			sprites[i] = child.AddComponent<PackedSprite>();
		}
		part.cardSprite = sprites[0];
		part.bridgeSprite = sprites[1];
		part.haloSprite = sprites[2];
		part.spriteText = sprites[0].gameObject.AddComponent<SpriteText>();
		part.haloPreStartSeconds = 0.5f;
		part.swipeCompleteThreshold = 2;
		part.touchArea = go.AddComponent<TouchArea>();
		part.touchArea.touchPhases = new[] { TouchPhase.Began, TouchPhase.Moved };
		part.touchArea.touchEventSubscribers = new MonoBehaviour[] { part };
		SpriteResizer resizer = go.AddComponent<SpriteResizer>();
		resizer.Objects = new[] { part.cardSprite };
		resizer.Widths = new[] { 40f };
		resizer.Heights = new[] { 30f };
		resizer.EZObjects = new AutoSpriteControlBase[0];
		return part;
	}

	/// <summary>
	/// The game play scene as the engine would hold it once loaded: the camera, the scene's
	/// services, the game model with its song, difficulty, score, lyric and beat games, countdown,
	/// avatar, venue and post-game tally, and the screen's presenters and pause menu.
	/// </summary>
	private static GameModel GamePlayScene()
	{
		new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		// 640 pixels high: a world unit is a screen pixel, as the touch areas' sizes are.
		camera.orthographicSize = 320;
		Add<UIManager>("ui", null, u => u.rayCamera = camera);

		GameObject services = new GameObject("services");
		services.active = false;
		GameModelService gameModelService = services.AddComponent<GameModelService>();
		PerformanceModel performance = services.AddComponent<PerformanceModel>();
		performance.recordingFrequencySeconds = 0.25f;
		services.AddComponent<ServiceManager>().services = new MonoBehaviour[] { gameModelService, performance };
		services.active = true;

		GameObject difficulty = new GameObject("difficulty");
		Add<DifficultyLevelConfig>("medium", difficulty.transform, c => { c.level = DifficultyLevel.Medium; c.cueCardHintHalo = true; c.percentTapLyrics = 1; });
		GameObject song = new GameObject("song");
		song.AddComponent<AudioSource>();
		LightTrussView truss = Add<LightTrussView>("truss", null, t => { t.beatLights = new BeatLightView[0]; t.legendSparks = new GameObject("sparks"); });
		LL2ScoreModel score = Add<LL2ScoreModel>("score", null, s =>
		{
			s.accuracyForFairHit = 0.2f;
			s.accuracyForGoodHit = 0.5f;
			s.accuracyForGreatHit = 0.7f;
			s.accuracyForPerfectHit = 0.9f;
			s.pointsForFairHit = 2;
			s.pointsForGoodHit = 5;
			s.pointsForGreatHit = 8;
			s.pointsForPerfectHit = 10;
			s.legendPowerForGoodHit = 0.25f;
			s.legendPowerForPerfectHit = 0.5f;
			s.lyricStreakFor2XMultiplier = 1;
			s.lyricStreakFor4XMultiplier = 2;
			s.lyricStreakFor6XMultiplier = 4;
			s.thresholdSecondsForBeatEarlyHit = 0.1f;
			s.thresholdSecondsForBeatLateHit = 0.1f;
			s.pointsForBeatHit = 5;
			s.pointsToSilverStarsRatio = 0.2f;
			s.activateLegendPowerShakeMagnitude = 2;
			s.m_legendPowerBar = new GameObject("bar").AddComponent<UIProgressBar>();
			s.legendPowerEffectPrefab = Prefab<LegendPowerEffect>("legend power");
			s.lightTruss = truss;
		});

		CueCard card = new GameObject("card").AddComponent<CueCard>();
		card.cardPartPrefab = PartPrefab();
		card.completedEffectPrefab = Prefab<FlashEffect>("flash");
		card.postDurationExpirationWaitMS = 100;
		LyricGameModel lyrics = Prefab<LyricGameModel>("lyric game");
		lyrics.maxReadAheadSeconds = 10;
		lyrics.cueCardPrefab = card;

		BeatLightView lightCan = Add<BeatLightView>("light can", null, l =>
		{
			l.lightCanRenderer = l.gameObject.AddComponent<MeshRenderer>();
			l.lightCanAnimation = l.gameObject.AddComponent<Animation>();
		});
		BeatChannelView channel = Add<BeatChannelView>("channel", null, c =>
		{
			c.transform.position = new Vector3(0, -200, 0);
			c.lightCan = lightCan;
			c.channelBeatPrefab = Prefab<ChannelBeat>("beat");
			c.hitEffectPrefab = Prefab<FlashEffect>("hit");
			c.beatSpawnPointTransform = c.beatTargetTransform = c.transform;
			TouchArea area = c.gameObject.AddComponent<TouchArea>();
			area.size = new Vector2(100, 100);
			area.touchPhases = new[] { TouchPhase.Began };
			area.touchEventSubscribers = new MonoBehaviour[] { c };
		});
		// The presenter takes the channels below it when it wakes.
		GameObject channels = new GameObject("channels");
		channel.transform.parent = channels.transform;
		BeatGamePresenter beatPresenter = channels.AddComponent<BeatGamePresenter>();
		BeatGameModel beats = Add<BeatGameModel>("beat game", null, b => { b.beatGamePresenter = beatPresenter; b.beatLeadTimeSeconds = 1.5f; });
		channels.transform.parent = beats.transform;

		GameObject avatar = new GameObject("avatar");
		avatar.active = false;
		GameAvatarPresenter avatarPresenter = avatar.AddComponent<GameAvatarPresenter>();
		avatarPresenter.avatarView = avatar.AddComponent<AvatarView>();
		avatar.AddComponent<Avatar>().avatarPresenter = avatarPresenter;
		avatar.active = true;

		GameObject post = new GameObject("post game");
		post.active = false;
		PostGamePresenter postGame = post.AddComponent<PostGamePresenter>();
		PostGameView postView = post.AddComponent<PostGameView>();
		foreach (FieldInfo f in typeof(PostGameView).GetFields())
		{
			if (f.FieldType == typeof(OutlinedText))
			{
				f.SetValue(postView, Outlined(f.Name, post.transform));
			}
		}
		postView.starsView = Add<StarsView>("stars", post.transform, v =>
		{
			v.starRenderers = new MeshRenderer[5];
			for (int i = 0; i < 5; i++)
			{
				v.starRenderers[i] = new GameObject("star").AddComponent<MeshRenderer>();
			}
		});
		postView.continueButton = Prefab<TouchArea>("continue");
		postView.continueButton.transform.parent = post.transform;
		postView.continueButton.transform.position = new Vector3(0, -250, 0);
		postView.continueButton.size = new Vector2(100, 50);
		postView.continueButton.touchPhases = new[] { TouchPhase.Began };
		postView.continueButton.touchEventSubscribers = new MonoBehaviour[] { postGame };
		postView.scoreTallySfx = postView.starCountSfx = postView.crowdLetDownSfx = postView.crowdExcitedSfx = postView.crowdRoaringSfx = post.AddComponent<AudioSource>();
		postView.countFinishedEffect = Prefab<Effect>("count finished");
		postView.pointsCountRate = 1000;
		postView.starsCountRate = 10;
		postGame.scoreModel = score;
		postGame.view = postView;
		post.active = true;

		GameObject gamePlay = View<LL2GamePlayView>().gameObject;

		GameObject scene = new GameObject("game model");
		scene.active = false;
		GameModel game = scene.AddComponent<GameModel>();
		game.songModel = song.AddComponent<LL2SongModel>();
		game.songModel.songPlayer = song.AddComponent<SongPlayerView>();
		game.scoreModel = score;
		game.difficultyModel = difficulty.AddComponent<DifficultyModel>();
		game.beatGameModel = beats;
		game.lyricGameModel = lyrics;
		game.mainCamera = camera;
		game.lyricGameCameraSize = game.beatGameCameraSize = 320;
		game.playerAvatar = avatar.GetComponent<Avatar>();
		game.countdownView = Add<CountdownView>("countdown", null, c => { c.countdownText = Outlined("count", null); c.crowdSound = c.gameObject.AddComponent<AudioSource>(); });
		game.countdownSeconds = 1;
		game.postGame = postGame;
		game.lightTruss = truss;
		game.m_TimeOutThreshold = 60;
		game.m_gamePlay = gamePlay;
		game.m_BlackCover = new GameObject("black cover");
		game.m_LoadingCircleIntro = new GameObject("loading").AddComponent<PackedSprite>();
		scene.active = true;
		postGame.gameModel = game;

		VenueView club = new GameObject("club").AddComponent<VenueView>();
		club.movieWaitTime = 0.5f;
		VenuePresenter venue = new GameObject("venue").AddComponent<VenuePresenter>();
		venue.venuePrefabs = new[] { club };
		Add<VenueModel>("venue model", null, v => { v.venuePresenter = venue; v.venueIntroFinishedHandler = game; });

		LL2PauseMenuPresenter pauseMenu = Part<LL2PauseMenuPresenter, LL2PauseMenuView>();
		GameObject pauseAlerts = new GameObject("pause alerts");
		pauseMenu.m_exitConfirmationAlertPresenter = pauseAlerts.AddComponent<ExitConfirmationAlertPresenter>();
		pauseMenu.m_areYouThereStillAlertPresenter = pauseAlerts.AddComponent<AreYouStillThereAlert>();
		pauseMenu.m_volumeControlsPresenter = pauseAlerts.AddComponent<VolumeControlsPresenter>();

		LL2GamePlayPresenter gamePlayPresenter = gamePlay.AddComponent<LL2GamePlayPresenter>();
		gamePlayPresenter.m_pauseMenuPresenter = pauseMenu;
		gamePlayPresenter.m_uiPanelManager = new GameObject("panels").AddComponent<UIPanelManager>();
		gamePlayPresenter.m_sceneGamePlayModel = game;
		GameObject alerts = new GameObject("alerts");
		alerts.AddComponent<MBView>();
		GameObject scenePresenter = new GameObject("scene");
		scenePresenter.AddComponent<LL2GamePlaySceneView>();
		scenePresenter.AddComponent<LL2GamePlayScenePresenter>().m_modalAlertPresenter = alerts.AddComponent<ModalAlertPresenter>();
		return game;
	}

	private static void Touch(TouchPhase phase, Vector3 world)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		PlayerLoop.Touches = new[] { new Touch { phase = phase, position = new Vector2(screen.x, screen.y) } };
		PlayerLoop.Step();
		PlayerLoop.Touches = new Touch[0];
	}

	private static Vector3 Part(GameModel game, string text)
	{
		foreach (CueCardPart part in game.LyricGameModel.GetComponentsInChildren<CueCardPart>())
		{
			if (part.Part != null && part.Part.Text == text)
			{
				return part.transform.position;
			}
		}
		throw new InvalidOperationException(text + " is not shown");
	}

	/// <summary>
	/// LL2 started with the song in its library, then the song played on Medium (level 1) through the
	/// game scene, which loads as scene 2; levels logs each scene loaded.
	/// </summary>
	private static GameModel Playing(string song, List<object> levels)
	{
		StartServices<LL2ServiceLoader>();
		FSSongLibraryModel library = (FSSongLibraryModel)Service<SongLibraryModel>();
		GameObject kept = new GameObject("song management");
		UnityEngine.Object.DontDestroyOnLoad(kept);
		PreloadedAvatarItemPack top = Prefab<PreloadedAvatarItemPack>("top");
		top.itemPrefab = Prefab<AvatarItem>("item");
		kept.AddComponent<LL2AvatarClosetModel>().preloadedItemPacks = new[] { top };
		kept.AddComponent<AvatarClosetServiceRegistration>();
		kept.AddComponent<LL2MainAppPresenter>();
		kept.AddComponent<LL2MainAppPresenterServiceRegistration>();
		library.Load();
		RunUntil(() => library.IsLoaded);
		TWSongModel download = new TWSongModel();
		SongDataParser parser = Service<SongDataParserFactory>().NewParserInstance();
		Assert.True(parser.ReadTo(download, new StringReader(song)));
		library.AddSong(download, song, Server.GameServer.SilentWavHeader(12), parser.GamePlayData, parser.SongLength);

		GameModel game = null;
		PlayerLoop.LevelLoader = level =>
		{
			levels.Add(level);
			if ((int)level == 2)
			{
				game = GamePlayScene();
			}
		};
		Service<AppController>().StartApp();
		GamePlayModel gamePlay = Service<GamePlayModel>();
		gamePlay.PrepareToPlay(library.GetSongById(download.Id));
		gamePlay.Difficulty = new DifficultyLevelModel(1, true, 0, 0);
		RunUntil(() => gamePlay.IsLoaded);
		NotificationBus.Get.Dispatch(LLNotifications.LAUNCH_GAME_APP);
		RunUntil(() => game != null && game.CurrentGameMode == GameMode.Playing);
		return game;
	}

	[Fact]
	public void ALibrarySongPlayedByTouchAndShakeScoresEachHitAndIsSavedBeforeTheResultsScreen()
	{
		List<object> levels = new List<object>();
		GameModel game = Playing(SONG, levels);
		LL2ScoreModel score = game.ScoreModel;
		List<int> points = new List<int>();
		Action<int> at = ms =>
		{
			RunUntil(() => game.SongModel.PlayerTime >= ms);
			points.Add(score.Points);
		};

		// The first beat goes by; the first word is left to expire; the second is tapped on time,
		// the third swiped from on time and the fourth tapped 200 ms late.
		at(3500);
		Touch(TouchPhase.Began, Part(game, "On"));
		at(4000);
		Vector3 swiped = Part(game, "Swiped");
		Touch(TouchPhase.Began, swiped);
		Touch(TouchPhase.Moved, swiped + new Vector3(20, 0, 0));
		at(4700);
		Touch(TouchPhase.Began, Part(game, "Late"));
		at(8000);
		Assert.Equal(1f, score.LegendPowerLevel);
		PlayerLoop.Acceleration = new Vector3(0, 3, 0);
		PlayerLoop.Step();
		PlayerLoop.Acceleration = Vector3.zero;
		Assert.True(score.LegendPowerActive);
		// With legend power on, beats hit on time score double; the one between is missed.
		at(9000);
		Touch(TouchPhase.Began, new Vector3(0, -200, 0));
		at(10000);
		Touch(TouchPhase.Began, new Vector3(0, -200, 0));
		at(10200);

		// The beat missed at 0 points leaves 0, and so does the expired word. On time is Perfect (10),
		// 200 ms late Good (5); the streak's 2nd hit is X2, its 3rd X4. Under legend power a beat
		// scores 5 x X4 x 2 = 40; the missed beat takes 5.
		Assert.Equal(new[] { 0, 10, 30, 50, 50, 85, 125 }, points);
		Assert.Equal(MultiplierValue.X4, score.Multiplier);

		// The song ends; the tally counts up, then waits for a touch on its continue button.
		PostGameView tally = game.postGame.view;
		RunUntil(() => tally.Finished);
		PlayerLoop.Step();
		Touch(TouchPhase.Began, tally.continueButton.transform.position);
		RunUntil(() => levels.Count == 3);

		// 4 words on Medium make a most of 160; 125 is past 66% of it, the fourth star.
		Assert.Equal(new object[] { 1, 2, 1 }, levels);
		Assert.Equal(4, tally.starsView.Count);
		FSSongScores scores = (FSSongScores)Service<SongLibraryModel>().GetSongById("42").SongScores;
		Assert.Equal(125, scores.GetHighScoreForLevel(1));
		Assert.Equal(4, scores.GetStarsForLevel(1));
		RunUntil(() => Service<MySilverStarsModel>().Qty == 125 / 5);
		Assert.Equal(125, PerformanceModel.LatestPerformance.Score);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// Only the current screen's words are shown; the next screen becomes current at its first word.
	/// </summary>
	[Fact]
	public void TheNextScreensWordsShowFromItsFirstWordsStart()
	{
		GameModel game = Playing(TWO_SCREENS, new List<object>());
		RunUntil(() => game.SongModel.PlayerTime >= 6100);
		Part(game, "Next");
		Assert.Empty(PlayerLoop.Errors);
	}
}
