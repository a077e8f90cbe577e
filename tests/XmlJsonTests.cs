/*
 * Tests that read song data: the DL parser on song attributes with gameplay JSON in a CDATA block,
 * the LL2 mapper on nested word, beat and bpm elements, gameplay DTOs written to JSON and read
 * back, and song scores saved to a file and loaded again. Each test builds its own input, so the
 * tests share no state.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class XmlJsonTests
{
	[Fact]
	public void DLSongParserReadsSongAttributesAndGameplayJson()
	{
		// The title's &amp; must come back as a plain "&", and the gameplay JSON sits in CDATA so
		// that its quotes need no escaping; the test expects the gameplay data's SongId to match
		// the song element's songid.
		string xml = "<?xml version=\"1.0\"?>\n<song songid=\"dl7\" title=\"Kick &amp; Spin\" artist=\"A\" album=\"B\" difficulty=\"3\" length=\"92.5\">\n"
			+ "  <meta/>\n  <gameplayData><![CDATA[{\"BPM\":128,\"NumPlayableBeats\":64}]]></gameplayData>\n</song>";
		TWSongModel song = new TWSongModel();
		SongDataParser parser = new DLSongDataParserFactory().NewParserInstance();

		// The parser's Error text is the failure message, so a failed read shows why.
		Assert.True(parser.ReadTo(song, new StringReader(xml)), parser.Error);

		Assert.Equal("Kick & Spin", song.Title);
		Assert.Equal(3, song.DifficultyLevel);
		Assert.Equal(92.5f, parser.SongLength);
		DLSongGamePlayData data = (DLSongGamePlayData)parser.GamePlayData;
		Assert.Equal(128, data.BPM);
		Assert.Equal("dl7", data.SongId);
	}

	[Fact]
	public void LL2SongMapperReadsWordsPartsAndEmptyBeatElements()
	{
		// The second beat has no hitType and must still be read, with startTime 20.
		string xml = "<song songid=\"4\" title=\"T\"><difficulty>"
			+ "<word startTime=\"1000\" loc=\"1.5,-2,0\"><part duration=\"200\" active=\"true\">Hel</part><part duration=\"300\">lo</part></word>"
			+ "</difficulty><beats><beat startTime=\"10\" hitType=\"1\"/><beat startTime=\"20\"/></beats><bpms><bpm startTime=\"0\" value=\"99.5\"/></bpms></song>";
		LL2ReadOnlySong song;

		Assert.True(LL2ReadOnlySong.SongObjectMapper.TryParse(new StringReader(xml), out song));

		ILyric word = song.Lyrics[0];
		Assert.Equal(new Vector3(1.5f, -2f, 0f), word.Position);
		Assert.Equal("lo", word.Parts[1].Text);
		// A part's start is the word's start plus the durations before it: 1000 + 200 = 1200.
		Assert.Equal(1200, word.Parts[1].StartTime);
		Assert.Equal(new[] { 10, 20 }, System.Array.ConvertAll(song.Beats, b => b.StartTime));
		Assert.Equal(99.5f, song.Bpms[0].Value);
	}

	[Fact]
	public void GameplayDataWrittenByJsonUtilReadsBackIntoTheSameClasses()
	{
		DLSongGamePlayData data = new DLSongGamePlayData { SongId = "dl7", FirstBeatOff = 0.25f, BPM = 128 };
		DLDataDrivenMoveDTO move = new DLDataDrivenMoveDTO { MoveId = "spin", MoveBeatLen = 4 };
		// AddGesture and the With methods return the object they set, so the settings chain.
		DLDataDrivenMoveGestureDTO gesture = move.AddGesture().WithGestureType(DLGestureType.SWIPE);
		gesture.Position = new[] { 1f, 2.5f };
		gesture.SwipeSpline = new List<DLJsonNestableVector3> { new DLJsonNestableVector3 { x = 3f } };
		gesture.AddBeatBinding().WithPerfectBeat(1.5f).WithInReverse(true);
		data.MoveDefinitions = new[] { move };
		data.Choreography = new DLMoveTimelineChoreographyDTO {
			MoveTimelines = new[] { new DLMoveTimelineDTO { StartBeat = 9, Moves = new[] { new DLMoveTimelineMoveDTO { MoveId = "spin" } } } } };

		DLSongGamePlayData back;
		Assert.True(DLSongGamePlayData.TryParse(new StringReader(data.ToJson()), out back));

		Assert.Equal(0.25f, back.FirstBeatOff);
		DLDataDrivenMoveGestureDTO g = back.MoveDefinitions[0].Gestures[0];
		Assert.Equal(DLGestureType.SWIPE, g.GestureType);
		Assert.Equal(new[] { 1f, 2.5f }, g.Position);
		Assert.Equal(3f, g.SwipeSpline[0].x);
		Assert.True(g.BeatBindings[0].InReverse);
		Assert.Equal(1.5f, g.BeatBindings[0].PerfectBeat);
		Assert.Equal("spin", back.Choreography.MoveTimelines[0].Moves[0].MoveId);
		Assert.Equal(9, back.Choreography.MoveTimelines[0].StartBeat);
	}

	[Fact]
	public void SongScoresLoadEmptyWithoutAFileAndReadBackWhatWasSaved()
	{
		// A random name in the temp folder that nothing has written, so Load finds no file and
		// every level reads 0.
		FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		FSSongScores scores = new FSSongScores(file);
		scores.Load();
		Assert.Equal(0, scores.GetHighScoreForLevel(2));

		scores.SetHighScoreForLevel(2, 4100);
		scores.SetStarsForLevel(2, 4);
		scores.Save();
		FSSongScores loaded = new FSSongScores(file);
		loaded.Load();
		// The file goes once the second instance has loaded it, so the asserts read only memory.
		file.Delete();

		Assert.Equal(4100, loaded.GetHighScoreForLevel(2));
		// The test expects level 3 to read unlocked once level 2 was saved with a score and stars.
		Assert.True(loaded.GetDifficultyLevel(3).Unlocked);
	}
}
