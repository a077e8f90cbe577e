using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Song downloads, the song library on disk, the song selection and song results screens, on the DL
/// services and the game server stand-in.
/// </summary>
public class LibraryTests : SceneKit
{
	/// <summary>
	/// The first scene's services and the song management scene's song library.
	/// </summary>
	public LibraryTests()
	{
		StartServices<DLServiceLoader>();
	}

	/// <summary>
	/// Logs "id:state" for each download state the song's manager announces.
	/// </summary>
	private static T Logged<T>(T song, List<string> log) where T : SongModel
	{
		song.NotificationManager.RegisterListener(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, n => log.Add(song.Id + ":" + song.DownloadState));
		return song;
	}

	/// <summary>
	/// Queues a song with the URLs the server hands out for it.
	/// </summary>
	private SongModel Queue(string id, string title, List<string> log)
	{
		string file = m_server.Url + "files/song/" + id;
		SongModel song = Logged(new TWSongModel { Id = id, Title = title }, log);
		Service<DownloadModel>().QueueDownload(new SongDownloadUrlsDTO { SongId = id, TimelineXmlUrl = file + ".xml", Mp3Url = file + ".mp3" }, song);
		return song;
	}

	private LibrarySongModel Downloaded(string id)
	{
		SongModel song = Queue(id, id, new List<string>());
		SongLibraryModel library = Service<SongLibraryModel>();
		RunUntil(() => song.DownloadState == DownloadState.DOWNLOADED && library.IsLoaded);
		return library.GetSongById(id);
	}

	[Fact]
	public void FreeSongIsBoughtThenDownloadedThroughEachStateIntoTheLibraryWithItsThumbnail()
	{
		StoreModel store = LoadedStore();
		List<string> log = new List<string>();
		SongModel song = Logged(store.FreeSongs[0], log);

		song.DownloadSong();
		RunUntil(() => song.DownloadState == DownloadState.DOWNLOADED);

		Assert.Equal(new[] { "2001:VERIFYING", "2001:VERIFYING", "2001:DOWNLOADING", "2001:DOWNLOADED" }, log);
		Assert.True(song.IsOwned);
		LibrarySongModel librarySong = Service<SongLibraryModel>().PlayableSongs.Single();
		Assert.Equal("Open Road", librarySong.Title);
		Assert.Equal(30f, librarySong.Length);

		Service<DownloadModel>().DownloadThumbnail(librarySong);
		RunUntil(() => librarySong.IsThumbnailLoaded);
		Assert.True(File.Exists(Path.Combine(m_dataPath, "SongLib", "2001", "thumbnail.png")));
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// The second and third jobs wait while the first runs; the second's song data can't be had, so
	/// it is reported and the third runs.
	/// </summary>
	[Fact]
	public void QueueRunsOneJobAtATimeAndAFailedJobGivesWayToTheNext()
	{
		List<string> log = new List<string>();
		List<string> errors = new List<string>();
		NotificationBus.Get.RegisterListener(SongNotifications.DOWNLOAD_ERROR, n => errors.Add(((SongDownloadError)n.Body).Message));
		Queue("1001", "Morning Lights", log);
		Queue("9999", "Lost Song", log);
		SongModel last = Queue("1002", "Second Verse", log);
		Assert.Equal(new[] { "1001", "9999", "1002" }, Service<DownloadModel>().VerifyingQueuedAndDownloadingSongs.Select(s => s.Id));
		Assert.True(Service<DownloadModel>().IsDownloadQueFull());

		RunUntil(() => last.DownloadState == DownloadState.DOWNLOADED);
		Assert.Equal(new[] { "1001:DOWNLOADING", "9999:QUEUED", "1002:QUEUED", "1001:DOWNLOADED", "9999:DOWNLOADING",
			"9999:DOWNLOAD_MISSING", "1002:DOWNLOADING", "1002:DOWNLOADED" }, log);
		Assert.Equal(new[] { "Song data download failed" }, errors);
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Service<SongLibraryModel>().PlayableSongs.Select(s => s.Title));
		Assert.False(Service<DownloadModel>().IsDownloadQueFull());
	}

	/// <summary>
	/// A song folder that can't be read is passed over by the scan.
	/// </summary>
	[Fact]
	public void LibraryOnDiskIsScannedAgainAfterARestartAndDeletesSongs()
	{
		Downloaded("1001");
		Downloaded("1002");
		string lib = Path.Combine(m_dataPath, "SongLib");
		// The song's audio is kept scrambled.
		WWW served = new WWW(m_server.Url + "files/song/1001.mp3");
		RunUntil(() => served.isDone);
		Assert.NotEqual(served.bytes, File.ReadAllBytes(Path.Combine(lib, "1001", "audio.mp3e")));
		Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(m_dataPath, "Scratch")));
		Directory.CreateDirectory(Path.Combine(lib, "broken"));

		PlayerLoop.Reset();
		StartServices<DLServiceLoader>();
		SongLibraryModel library = Service<SongLibraryModel>();
		library.Load();
		RunUntil(() => library.IsLoaded);
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, library.PlayableSongs.Select(s => s.Title).OrderBy(t => t));

		LibrarySongModel song = library.GetSongById("1001");
		library.DeleteSong(song);
		Assert.Equal(DownloadState.DOWNLOAD_MISSING, song.DownloadState);
		Assert.False(Directory.Exists(Path.Combine(lib, "1001")));
		Assert.Equal(new[] { "1002" }, library.LibrarySongs.Select(s => s.Id));
		library.DeleteAllSongs();
		Assert.Empty(library.LibrarySongs);
		Assert.Equal(new[] { "broken" }, Directory.GetDirectories(lib).Select(Path.GetFileName));
	}

	/// <summary>
	/// After a restart the library is read from disk only when first needed, and a download that
	/// ends first starts that read.
	/// </summary>
	[Fact]
	public void ASongDownloadedBeforeTheLibraryIsReadAgainJoinsTheSongsOnDisk()
	{
		Downloaded("1001");
		PlayerLoop.Reset();
		StartServices<DLServiceLoader>();

		Downloaded("1002");
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Service<SongLibraryModel>().PlayableSongs.Select(s => s.Title).OrderBy(t => t));
		Assert.Empty(PlayerLoop.Errors);
	}

	private static bool Result(GamePlayModel game, int points, int stars)
	{
		game.Score.Points = points;
		game.Score.Stars = stars;
		return Service<SongLibraryModel>().SaveResult(game);
	}

	/// <summary>
	/// Levels 0 and 1 are open; level 2 opens with 3 stars on level 1. A tie replaces the stored result.
	/// </summary>
	[Fact]
	public void ResultIsStoredOnlyWhenNotBelowTheHighScoreAndThreeStarsOpenTheNextLevel()
	{
		LibrarySongModel song = Downloaded("1001");
		GamePlayModel game = Service<GamePlayModel>();
		game.PrepareToPlay(song);
		RunUntil(() => game.IsLoaded);
		game.Difficulty = song.GetDifficultyLevel(1);
		Assert.True(song.GetDifficultyLevel(0).Unlocked);
		Assert.True(song.GetDifficultyLevel(1).Unlocked);
		Assert.False(song.GetDifficultyLevel(2).Unlocked);

		Assert.True(Result(game, 5000, 3));
		Assert.True(song.GetDifficultyLevel(2).Unlocked);
		Assert.False(Result(game, 4999, 5));
		Assert.Equal(5000, song.GetDifficultyLevel(1).HighScore);
		Assert.Equal(3, song.GetDifficultyLevel(1).Stars);
		Assert.True(Result(game, 5000, 2));
		Assert.False(song.GetDifficultyLevel(2).Unlocked);
	}

	/// <summary>
	/// The song selection panel: the screen's view with its song list (without LL2's ad cell), and
	/// its alerts.
	/// </summary>
	private static DLSongSelectionPresenter SongSelection()
	{
		DLSongSelectionPresenter presenter = Screen<DLSongSelectionView, DLSongSelectionPresenter>(2);
		SongSelectionListView list = presenter.GetComponent<DLSongSelectionView>().m_listView;
		list.m_fullCellAdCellFactory = null;
		Cells<SongSelectionListPresenter, SongSelectionCellPresenter>(list);
		presenter.m_songNotFullyDownloadedAlertPresenter = Popup<SongNotFullyDownloadedAlert, MBModalAlertPopupView>();
		presenter.m_libraryDownloadFailedAlertPresenter = Popup<LibraryDownloadFailedAlertPresenter, MBModalAlertPopupView>();
		return presenter;
	}

	private static List<SongSelectionCellView> SongCells(DLSongSelectionPresenter screen)
	{
		List<SongSelectionCellView> cells = new List<SongSelectionCellView>();
		foreach (Transform item in screen.View.SongSelectionListView.ScrollList.transform)
		{
			SongSelectionCellView cell = item.GetComponentInChildren<SongSelectionCellView>();
			if (cell != null)
			{
				cells.Add(cell);
			}
		}
		return cells;
	}

	/// <summary>
	/// A downloaded song, one downloading and one queued are listed, downloaded first; tapping the
	/// queued one tells it is not downloaded yet.
	/// </summary>
	[Fact]
	public void SongSelectionListsLibraryAndDownloadingSongsAndTellsWhenOneIsNotDownloaded()
	{
		Downloaded("1001");
		Queue("1002", "Second Verse", new List<string>());
		Queue("1003", "Night Drive", new List<string>());
		// The presenter registry and the ScreenMenuManager of the song management scene.
		new GameObject("menu").AddComponent<ScreenMenuManager>().m_presenterRegistry = new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		DLSongSelectionPresenter screen = SongSelection();
		// As the scene's place controller does on arriving at the place.
		screen.Reset();
		screen.Bind();
		screen.Go();
		PlayerLoop.Step();

		List<SongSelectionCellView> cells = SongCells(screen);
		Assert.Equal(new[] { "Morning Lights", "Night Drive", "Second Verse" }, cells.Select(c => c.TitleLabel.Text));
		Assert.Equal("The Placeholders - 00:30", cells[0].AlbumAndTimeLabel.Text);
		Assert.True(cells[1].DownloadControlsView.DownloadingProgressBar.IsHidden());
		Assert.False(cells[2].DownloadControlsView.DownloadingProgressBar.IsHidden());

		Tap(cells[1].Button);
		Assert.True(screen.m_songNotFullyDownloadedAlertPresenter.IsOpen);

		screen.Unbind();
		Assert.Empty(PlayerLoop.Errors);
	}

	private DLSongSelectionPresenter m_songSelection;
	private DLSongResultsPresenter m_results;

	/// <summary>
	/// The main app, and the engine set to load scene 1 as the song management scene with the song
	/// selection and song results panels: the scenes the engine is asked to load.
	/// </summary>
	private List<object> Scenes()
	{
		List<object> levels = new List<object>();
		MainApp<DLMainAppPresenter>();
		PlayerLoop.LevelLoader = level =>
		{
			levels.Add(level);
			if ((int)level == 1)
			{
				SongMgmtScene<DLMainAppPresenter>();
				m_songSelection = SongSelection();
				m_results = Screen<DLSongResultsView, DLSongResultsPresenter>(ScreenMenuManager.PANEL_SONG_RESULTS);
				DLSongResultsView view = m_results.GetComponent<DLSongResultsView>();
				view.m_stars = Views<GoldStarViewPlacement>(3, view.transform);
				m_results.m_songThumbnailPresenter = view.m_albumThumbnail.gameObject.AddComponent<SongThumbnailPresenter>();
				m_results.m_starsPresenter = m_results.gameObject.AddComponent<SongStarsPresenter>();
				m_results.m_rankGlobalButtonPresenter = RankButton(m_results);
				m_results.m_rankCountryButtonPresenter = RankButton(m_results);
				m_results.m_rankUSStateOrNonUSCityButtonPresenter = RankButton(m_results);
				m_results.m_rankUSCityButtonPresenter = RankButton(m_results);
			}
		};
		return levels;
	}

	/// <summary>
	/// A library song tapped on the song selection screen is loaded, and the game's scene 2 is
	/// asked for.
	/// </summary>
	[Fact]
	public void ALibrarySongTappedLoadsAndOpensTheGameScene()
	{
		Downloaded("1001");
		List<object> levels = Scenes();
		Go(SongSelectionScreen.PLACE);
		Frames(2);

		Tap(SongCells(m_songSelection)[0].Button);
		RunUntil(() => levels.Count == 2);
		Assert.Equal(new object[] { 1, 2 }, levels);
		DLAppGamePlayModel game = Service<DLAppGamePlayModel>();
		Assert.Equal("1001", game.Song.Id);
		Assert.Equal(30f, game.Audio.length);
		Assert.Equal(120, game.GamePlayData.BPM);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// The song ends with that score, as the game scene's score tally reports it on Continue: the
	/// global rank shown once the results screen has loaded.
	/// </summary>
	private string Ranked(int points)
	{
		Service<GamePlayModel>().Score.Points = points;
		NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_COMPLETE);
		RunUntil(() => Service<AppController>().CurrentPlace == SongResultsScreen.PLACE && Service<SongResultsModel>().IsLoaded);
		return m_results.m_rankGlobalButtonPresenter.View.RankLabel.Text;
	}

	/// <summary>
	/// The server's board has 9000, 7000 and 5000: the first play's 6000 ranks third; Retry starts
	/// the game again, and the second play's 8000 is submitted and ranks second.
	/// </summary>
	[Fact]
	public void EachPlayIsSubmittedAndRankedAndRetryStartsTheGameAgain()
	{
		SetHandle("Dana");
		GamePlayModel game = Service<GamePlayModel>();
		game.PrepareToPlay(Downloaded("1001"));
		RunUntil(() => game.IsLoaded);
		List<object> levels = Scenes();
		((MainAppPresenter)Service<AppController>()).Bind();

		Assert.Equal("3", Ranked(6000));
		Tap(m_results.View.RetryButton);
		RunUntil(() => levels.Count == 2);
		Assert.Equal("2", Ranked(8000));
		Assert.Equal(new object[] { 1, 2, 1 }, levels);
		Assert.Empty(PlayerLoop.Errors);
	}
}
