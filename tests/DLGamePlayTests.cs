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
		game.Init(player, PlayerLoop.NewClip(10f), null, new DLScoreModel(), null, Song());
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

	[Fact]
	public void Scratch()
	{
		PlayerLoop.Reset();
		PoolableSprite ps = new GameObject("sprite").AddComponent<PoolableSprite>();
		SpritePoolComponent taps = new GameObject("taps").AddComponent<SpritePoolComponent>(); taps.m_prefabs = new[] { ps };
		SpritePoolComponent arrows = new GameObject("arrows").AddComponent<SpritePoolComponent>(); arrows.m_prefabs = new[] { ps };
		GameObject frameGo = new GameObject("frame"); DLMoveBoardFrameView frame = frameGo.AddComponent<DLMoveBoardFrameView>();
		GameObject inputGo = new GameObject("input"); inputGo.transform.parent = frameGo.transform;
		UIButton button = inputGo.AddComponent<UIButton>();
		frame.m_gestureInputArea = inputGo.AddComponent<DLEZGestureInputArea>(); frame.m_gestureInputArea.m_inputControl = button;
		frame.m_danceBoardGrid = frameGo.AddComponent<DLDanceBoardGrid>(); frame.m_danceBoardGrid.m_gridSprites = new PackedSprite[0];
		GameObject l1 = new GameObject("l1"); l1.transform.parent = frameGo.transform; frame.m_moveLabel = l1.AddComponent<DLBeatText>();
		GameObject l2 = new GameObject("l2"); l2.transform.parent = frameGo.transform; frame.m_countdownLabel = l2.AddComponent<DLBeatText>();
		DLMoveBoardFrameViewFactory frames = new GameObject("frames").AddComponent<DLMoveBoardFrameViewFactory>(); frames.m_prefabs = new[] { frame };
		DLDataDrivenMoveViewFactoryComponent f = new GameObject("f").AddComponent<DLDataDrivenMoveViewFactoryComponent>();
		f.m_tapFactory = taps; f.m_arrowFactory = arrows; f.m_frameFactory = frames;
		string json = @"{""SongId"":""7"",""FirstBeatOff"":0.5,""BPM"":120,""MoveDefinitions"":[{""MoveBeatLen"":4,""MoveName"":""Sw"",""MoveId"":""sw"",
			""Gestures"":[{""GestureType"":1,""BeatBindings"":[{""PerfectBeat"":0}],""SwipeSpline"":[{""x"":0,""y"":0,""z"":0},{""x"":0,""y"":2,""z"":0}]}]}],
			""Choreography"":{""MoveTimelines"":[{""StartBeat"":5,""Moves"":[{""MoveId"":""sw"",""MoveItrs"":2}]}]}}";
		DLSongGamePlayData data; Assert.True(DLSongGamePlayData.TryParse(new StringReader(json), out data));
		System.Console.WriteLine(data.ToJson());
		f.ConfigureWith(data);
		GameObject go = new GameObject("audio"); go.AddComponent<AudioSource>();
		DLAudioSourceAudioPlayerModel player = go.AddComponent<DLAudioSourceAudioPlayerModel>();
		DLGamePlayModel game = new DLGamePlayModel();
		game.Init(player, PlayerLoop.NewClip(10f), null, new DLScoreModel(), null, data);
		List<DLMoveScoreEventArgs> scores = new List<DLMoveScoreEventArgs>();
		game.MoveScoreAdded += (s, a) => scores.Add(a);
		game.PlayAudio();
		DLMovePresenter pres = null; bool pressed = false;
		while (scores.Count < 2 && game.PlayTime < 9f)
		{
			PlayerLoop.Step();
			game.UpdateForTime();
			if (pres == null && game.OnDeckMove != null) {
				DLMoveView v = f.GetMove("sw"); pres = v.MovePresenter; pres.GestureLayer = 5; pres.InitWith(game.OnDeckMove);
			}
			if (pres != null) pres.UpdateForTime();
			if (!pressed && game.PlayTime >= 2.5f - 0.001f) {
				pressed = true;
				DLSwipeGestureView sv = pres.MoveView.Gestures[0] as DLSwipeGestureView;
				Vector3 p = sv.Arrows[0].transform.position;
				System.Console.WriteLine("arrows " + sv.Arrows.Length + " at " + p.x + "," + p.y + " state " + game.ActiveMove.MoveState + " input " + pres.MoveView.GestureInputArea.InputEnabled);
				button = (pres.MoveView.GestureInputArea as DLEZGestureInputArea).m_inputControl;
				Ray r = new Ray(new Vector3(p.x, p.y, -10), Vector3.forward);
				button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, ray = r, devicePos = Vector3.zero });
				button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.DRAG, ray = r, devicePos = Vector3.down });
				button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE, ray = r, devicePos = Vector3.up });
			}
		}
		foreach (var a in scores) System.Console.WriteLine("score " + a.MoveItr + " " + a.Result + " " + a.Points);
		foreach (var e in PlayerLoop.Errors) System.Console.WriteLine("ERR " + e);
	}
}
