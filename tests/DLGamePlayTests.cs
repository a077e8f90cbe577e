using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DLGamePlayTests
{
	/// <summary>
	/// 120 BPM with the first beat offset by half a beat, so beat b is perfect at b/2 seconds. The
	/// move "clap" is 4 beats with one tap on its first beat; level 0 plays it 3 times from beat 5,
	/// so its taps are perfect at 2.5, 4.5 and 6.5 s. Level 1 plays "step" from beat 3.
	/// </summary>
	const string SONG = @"{""SongId"":""7"",""FirstBeatOff"":0.5,""NumPlayableBeats"":0,""BPM"":120,
		""MoveDefinitions"":[
			{""MoveBeatLen"":4,""MoveName"":""Clap"",""MoveId"":""clap"",
				""Gestures"":[{""Position"":[0,0,0],""BeatBindings"":[{""PerfectBeat"":0,""WindowBeatLen"":1}]}]},
			{""MoveBeatLen"":2,""MoveName"":""Step"",""MoveId"":""step"",
				""Gestures"":[{""Position"":[1,0,0],""BeatBindings"":[{""PerfectBeat"":1,""WindowBeatLen"":1}]}]}],
		""Choreography"":{""MoveTimelines"":[
			{""StartBeat"":5,""Moves"":[{""MoveId"":""clap"",""MoveItrs"":3},{""MoveId"":""step"",""MoveItrs"":1}]},
			{""StartBeat"":3,""Moves"":[{""MoveId"":""step"",""MoveItrs"":2}]}]}}";

	/// <summary>
	/// A 10 s clip, from a silent wave file as the engine reads one.
	/// </summary>
	static AudioClip Clip()
	{
		string path = Path.GetTempFileName();
		File.WriteAllBytes(path, Server.GameServer.SilentWavHeader(10));
		WWW www = new WWW("file://" + path);
		SceneKit.RunUntil(() => www.isDone);
		return www.GetAudioClip(false);
	}

	static DLSongGamePlayData Song()
	{
		DLSongGamePlayData data;
		Assert.True(DLSongGamePlayData.TryParse(new StringReader(SONG), out data));
		return data;
	}

	[Fact]
	public void TapsOnTheBeatScoreAndMissesFailWhileTheKickItUpMeterFills()
	{
		PlayerLoop.Reset();
		GameObject go = new GameObject("audio");
		go.AddComponent<AudioSource>();
		DLAudioSourceAudioPlayerModel player = go.AddComponent<DLAudioSourceAudioPlayerModel>();
		DLGamePlayModel game = new DLGamePlayModel();
		game.Init(player, Clip(), null, new DLScoreModel(), null, Song());
		List<DLMoveScoreEventArgs> scores = new List<DLMoveScoreEventArgs>();
		List<float> meter = new List<float>();
		game.MoveScoreAdded += (s, a) => { scores.Add(a); meter.Add(game.KickItUpModel.Progress); };
		game.PlayAudio();

		// On the beat at 2.5 s, 5 frames late at 4.5 s, and not at all at 6.5 s.
		float[] taps = { 2.5f, 4.5f + 5 * PlayerLoop.FrameTime };
		int tapIx = 0;
		while (scores.Count < 3)
		{
			PlayerLoop.Step();
			game.UpdateForTime();
			if (game.ActiveMove == null)
			{
				continue;
			}
			game.ActiveMove.UpdateMove();
			if (tapIx < taps.Length && game.PlayTime >= taps[tapIx] - 0.001f)
			{
				// What the tap's presenter does when a touch lands on it.
				(game.ActiveMove.Gestures[0] as DLTapGestureModel).TappedNow();
				tapIx++;
			}
		}

		Assert.Equal(new[] { DLResultType.PERFECT, DLResultType.GOOD, DLResultType.FAIL },
			scores.ConvertAll(a => a.Result.ResultType));
		Assert.Equal(new[] { 0, 1, 2 }, scores.ConvertAll(a => a.MoveItr));
		Assert.Equal(10000f, scores[0].Points);
		Assert.InRange(scores[1].Points, 5200f, 5300f);
		Assert.Equal(0f, scores[2].Points);
		Assert.Equal(10000 + (int)scores[1].Points, game.Score);
		// The meter starts a quarter full (6 of 25); PERFECT adds 2, GOOD 1, FAIL nothing.
		Assert.Equal(new[] { 8 / 25f, 9 / 25f, 9 / 25f }, meter);
	}

	[Fact]
	public void EachMoveTimelineIsAKickItUpLevelOfMovesPlayedEndToEnd()
	{
		DLFakeTimeProvider clock = new DLFakeTimeProvider();
		DLBeatTimeModel beats = new DLBeatTimeModel(clock, 120, 0.5f);
		DLChoreography choreography = new DLChoreographyBuilder(Song(), beats).BuildTimeline();
		choreography.InitAll();
		DLMoveRef active;
		DLMoveRef onDeck;

		// Level 0: clap plays beats 5 to 16, then step from beat 17; step is on deck while clap plays.
		clock.PlayTime = beats.BeatPerfectTime(16);
		choreography.ActiveAndOnDeckMovesAt(clock.PlayTime, 0, out active, out onDeck);
		Assert.Equal("clap", choreography.GetMove(active).MoveId);
		Assert.Equal(17, choreography.GetMove(onDeck).MoveStartsOnBeat);
		clock.PlayTime = beats.BeatPerfectTime(17);
		choreography.ActiveAndOnDeckMovesAt(clock.PlayTime, 0, out active, out onDeck);
		Assert.Equal("step", choreography.GetMove(active).MoveId);

		// Level 1, and any level above the last, plays the second timeline: step from beat 3.
		clock.PlayTime = beats.BeatPerfectTime(3);
		choreography.ActiveAndOnDeckMovesAt(clock.PlayTime, 5, out active, out onDeck);
		Assert.Equal("step", choreography.GetMove(active).MoveId);
		Assert.Equal(6, choreography.GetMove(active).MoveEndsOnBeat);
	}

	/// <summary>
	/// The move board as the game scene holds it: sprite pools for taps and arrows, and a frame
	/// with the EZ input area over a button, the grid and the two labels.
	/// </summary>
	static DLDataDrivenMoveViewFactoryComponent MoveBoards()
	{
		PoolableSprite sprite = new GameObject("sprite").AddComponent<PoolableSprite>();
		DLDataDrivenMoveViewFactoryComponent boards = new GameObject("boards").AddComponent<DLDataDrivenMoveViewFactoryComponent>();
		boards.m_tapFactory = new GameObject("taps").AddComponent<SpritePoolComponent>();
		boards.m_arrowFactory = new GameObject("arrows").AddComponent<SpritePoolComponent>();
		boards.m_tapFactory.m_prefabs = boards.m_arrowFactory.m_prefabs = new[] { sprite };
		DLMoveBoardFrameView frame = new GameObject("frame").AddComponent<DLMoveBoardFrameView>();
		frame.m_danceBoardGrid = frame.gameObject.AddComponent<DLDanceBoardGrid>();
		frame.m_danceBoardGrid.m_gridSprites = new PackedSprite[0];
		GameObject input = new GameObject("input");
		input.transform.parent = frame.transform;
		frame.m_gestureInputArea = input.AddComponent<DLEZGestureInputArea>();
		frame.m_gestureInputArea.m_inputControl = input.AddComponent<UIButton>();
		frame.m_moveLabel = input.AddComponent<DLBeatText>();
		frame.m_countdownLabel = frame.gameObject.AddComponent<DLBeatText>();
		boards.m_frameFactory = new GameObject("frames").AddComponent<DLMoveBoardFrameViewFactory>();
		boards.m_frameFactory.m_prefabs = new[] { frame };
		return boards;
	}

	[Fact]
	public void ASwipeAlongTheArrowsOnTheBeatScoresAndOneTheOtherWayFails()
	{
		PlayerLoop.Reset();
		DLSongGamePlayData song = Song();
		DLDataDrivenMoveGestureDTO swipe = song.MoveDefinitions[0].Gestures[0].WithGestureType(DLGestureType.SWIPE);
		swipe.SwipeSpline = new List<DLJsonNestableVector3> { new DLJsonNestableVector3(), new DLJsonNestableVector3 { y = 2 } };
		DLDataDrivenMoveViewFactoryComponent boards = MoveBoards();
		boards.ConfigureWith(song);
		GameObject go = new GameObject("audio");
		go.AddComponent<AudioSource>();
		DLGamePlayModel game = new DLGamePlayModel();
		game.Init(go.AddComponent<DLAudioSourceAudioPlayerModel>(), Clip(), null, new DLScoreModel(), null, song);
		List<DLResultType> results = new List<DLResultType>();
		game.MoveScoreAdded += (s, a) => results.Add(a.Result.ResultType);
		game.PlayAudio();

		// Up the arrows on the beat at 2.5 s, then down them on the beat at 4.5 s.
		float[] swipeTimes = { 2.5f, 4.5f };
		Vector3[] swipeTo = { Vector3.up, Vector3.down };
		DLMovePresenter board = null;
		for (int i = 0; results.Count < 2; )
		{
			PlayerLoop.Step();
			game.UpdateForTime();
			if (board == null && game.OnDeckMove != null)
			{
				// What the game play presenter does for the move on deck.
				board = boards.GetMove("clap").MovePresenter;
				board.InitWith(game.OnDeckMove);
			}
			if (board != null)
			{
				board.UpdateForTime();
			}
			if (i < 2 && game.PlayTime >= swipeTimes[i] - 0.001f)
			{
				Vector3 arrow = (board.MoveView.Gestures[0] as DLSwipeGestureView).Arrows[0].transform.position;
				POINTER_INFO ptr = new POINTER_INFO { ray = new Ray(arrow - Vector3.forward, Vector3.forward) };
				UIButton area = (board.MoveView.GestureInputArea as DLEZGestureInputArea).m_inputControl;
				area.OnInput(ptr);
				ptr.evt = POINTER_INFO.INPUT_EVENT.DRAG;
				ptr.devicePos = swipeTo[i++];
				area.OnInput(ptr);
			}
		}

		Assert.Equal(new[] { DLResultType.PERFECT, DLResultType.FAIL }, results.GetRange(0, 2));
	}
}
