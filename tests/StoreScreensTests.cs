/*
 * Builds the song management screens by hand on started services, moves through them with Go and
 * Tap, then checks labels, list cells, alerts and the app's current place. Static helpers wire
 * each screen's presenter to its lists, player info bar, popups and purchase dialogs. A test
 * starts the services first, then builds the scene and screens, and only then calls Go. Label,
 * Shown and Cell find list cells by the text of their first public field, and most tests end by
 * asserting that the player loop logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The store, pack details, difficulty, charts, venue and leader board screens of the song
/// management scene, on the game's services and the game server stand-in.
/// </summary>
public class StoreScreensTests : SceneKit
{
	static SpriteText Label(Component cell)
	{
		// Reads the first public field that reflection returns for the cell's runtime type and
		// casts it to SpriteText; if that field is anything else, the cast throws.
		return (SpriteText)cell.GetType().GetFields()[0].GetValue(cell);
	}

	static List<string> Shown<C>(ListView list) where C : Component
	{
		// Labels come back in the scroll list's child order. Tests that don't rely on that order
		// wrap the result in OrderBy; the others compare it as listed.
		return list.ScrollList.GetComponentsInChildren<C>().Select(c => Label(c).Text).ToList();
	}

	static C Cell<C>(ListView list, string text) where C : AbstractCellViewContent
	{
		// First throws when no cell carries the text, so a missing cell fails the test at the
		// lookup. An empty string picks the first cell whose label is blank.
		return list.ScrollList.GetComponentsInChildren<C>().First(c => Label(c).Text == text);
	}

	/// <summary>
	/// The pack details screen of DL or LL2 in its song management scene; its parts.
	/// </summary>
	static (PurchaseSongPackDialogSequencePresenter, PlayerInfoView, ListView, PackDetailsBuyButton, SpriteText, SpriteText, SpriteText) PackDetails(bool dl)
	{
		// The purchase dialogs are made before the scene, given to the details presenter and also
		// returned, so a test taps the same confirmation and completion alerts the screen opens.
		PurchaseSongPackDialogSequencePresenter purchase = Purchases();
		if (dl)
		{
			SongMgmtScene<DLMainAppPresenter>();
			DLPackDetailsPresenter details = Screen<DLPackDetailsView, DLPackDetailsPresenter>(ScreenMenuManager.PANEL_PACK_DETAILS);
			// DL gives the screen a DLPlayerInfoPresenter part where LL2 gives a player info bar.
			// Both hand back a PlayerInfoView, so the theory reads the gold notes label the same
			// way for either flavor.
			details.m_playerInfoPresenter = Part<DLPlayerInfoPresenter, PlayerInfoView>();
			details.m_purchaseSongPackDialogSequencePresenter = purchase;
			Cells<DLPackDetailsListPresenter, DLPackDetailsCellPresenter>(details.View.m_listView);
			DLPackDetailsView view = details.View;
			// Item7 is the pack name label; the LL2 store test keeps only that one.
			return (purchase, details.m_playerInfoPresenter.View, view.ListView, view.BuyButton, view.BuyButtonGoldNotesQtyLabel, view.YouOwnThisPackLabel, view.PackNameLabel);
		}
		else
		{
			SongMgmtScene<LL2MainAppPresenter>();
			LL2PackDetailsPresenter details = Screen<LL2PackDetailsView, LL2PackDetailsPresenter>(ScreenMenuManager.PANEL_PACK_DETAILS);
			details.m_playerInfoBar = PlayerInfoBar();
			details.m_purchaseSongPackDialogSequencePresenter = purchase;
			Cells<LL2PackDetailsListPresenter, LL2PackDetailsCellPresenter>(details.View.m_listView);
			LL2PackDetailsView view = details.View;
			return (purchase, details.m_playerInfoBar.View, view.ListView, view.BuyButton, view.BuyButtonGoldNotesQtyLabel, view.YouOwnThisPackLabel, view.PackNameLabel);
		}
	}

	static void ThumbnailOf(LLClippableMeshViewPlacement placement)
	{
		// The presenter is added to the placement's prefab object rather than to a live view.
		placement.m_prefab.gameObject.AddComponent<SongThumbnailPresenter>();
	}

	/// <summary>
	/// The leader board's song selection and board: LL2's, or the shared ones with DL's song cells.
	/// </summary>
	static void LeaderBoardScreens(bool dl)
	{
		// Both flavors register these screens under the same two panel numbers. Only the presenter
		// and cell types differ, and LL2 also gives each of its screens a player info bar.
		int selection = ScreenMenuManager.PANEL_LEADER_BOARD_SONG_SELECTION, panel = ScreenMenuManager.PANEL_LEADER_BOARD;
		LeaderBoardPresenter board;
		if (dl)
		{
			Cells<LeaderBoardSongSelectionListPresenter, DLLeaderBoardSongSelectionCellPresenter>(Screen<LeaderBoardSongSelectionView, LeaderBoardSongSelectionPresenter>(selection).View.m_listView);
			board = Screen<LeaderBoardView, LeaderBoardPresenter>(panel);
		}
		else
		{
			LL2LeaderBoardSongSelectionPresenter songs = Screen<LeaderBoardSongSelectionView, LL2LeaderBoardSongSelectionPresenter>(selection);
			songs.m_playerInfoBar = PlayerInfoBar();
			Cells<LeaderBoardSongSelectionListPresenter, LeaderBoardSongSelectionCellPresenter>(songs.View.m_listView);
			LL2LeaderBoardPresenter ll2Board = Screen<LeaderBoardView, LL2LeaderBoardPresenter>(panel);
			ll2Board.m_playerInfoBar = PlayerInfoBar();
			board = ll2Board;
		}
		// The score list also gets header and footer cell presenters; the paging test taps the
		// footer's More button and waits for the footer to disappear.
		LeaderBoardListView scores = List<LeaderBoardListView, LeaderBoardListPresenter, LeaderBoardScoreCellPresenter>(board);
		scores.m_headerCellPrefab.gameObject.AddComponent<LeaderBoardHeaderCellPresenter>();
		scores.m_footerCellPrefab.gameObject.AddComponent<LeaderBoardFooterCellPresenter>();
		board.m_listPresenter = scores.GetComponent<LeaderBoardListPresenter>();
		RegionTabBarView tabs = View<RegionTabBarView>(board.transform);
		// Four tabs, each with its own RegionTabPresenter, match the Global, Country, State and
		// City labels the board test expects. The bar presenter is added after its tabs.
		tabs.m_tabs = Views<RegionTabView>(4, tabs.transform);
		foreach (RegionTabView tab in tabs.m_tabs)
		{
			tab.gameObject.AddComponent<RegionTabPresenter>();
		}
		board.m_regionTabBarPresenter = tabs.gameObject.AddComponent<RegionTabBarPresenter>();
	}

	/// <summary>
	/// LL2's song management scene with the screens from a song to its game: difficulty selection
	/// with its locked popup, the charts, the venues, the leader board's song selection and board,
	/// and a tutorial stand-in.
	/// </summary>
	static void LL2SongScreens()
	{
		SongMgmtScene<LL2MainAppPresenter>();

		LL2DifficultySelectionPresenter difficulty = Screen<LL2DifficultySelectionView, LL2DifficultySelectionPresenter>(ScreenMenuManager.PANEL_DIFFICULTY_SELECTION);
		difficulty.m_playerInfoBar = PlayerInfoBar();
		ThumbnailOf(difficulty.View.m_albumThumbnail);
		difficulty.m_difficultyLevels = Views<LL2DifficultyLevelPresenter>(5);
		difficulty.m_lockedPopupPresenter = Popup<DifficultyLockedPopupPresenter, MBModalAlertPopupView>();

		LL2ViewChartsPresenter charts = Screen<DifficultySelectionView, LL2ViewChartsPresenter>(ScreenMenuManager.PANEL_VIEW_CHARTS);
		charts.m_playerInfoBar = PlayerInfoBar();
		ThumbnailOf(charts.View.m_albumThumbnail);
		charts.m_difficultyLevels = Views<LL2ViewChartsDifficultyLevelPresenter>(5);

		VenueSelectionPresenter venue = Screen<VenueSelectionView, VenueSelectionPresenter>(ScreenMenuManager.PANEL_VENUE_SELECTION);
		venue.gameObject.AddComponent<VenueSelectionModel>().m_venues = new[] { Venue.LateNight, Venue.Stadium }.Select((v, i) =>
		{
			VenueCellModel cell = new GameObject(v.ToString()).AddComponent<VenueCellModel>();
			cell.m_venue = v;
			// Venue i needs 3 × i stars. Late Night, at index 0, needs none; Stadium, at index 1,
			// needs 3. The venue test sees these as one open cell and one locked cell labelled
			// with 3.
			cell.m_starsRequired = 3 * i;
			return cell;
		}).ToArray();
		venue.m_playerInfoBar = PlayerInfoBar();
		venue.m_listPresenter = List<VenueListView, VenueListPresenter, VenueCellPresenter>(venue).GetComponent<VenueListPresenter>();

		LeaderBoardScreens(false);
		// The venue test later expects TutorialScreen.PLACE to become the current place once an
		// open venue is tapped.
		AwayTo(TutorialScreen.PLACE);
	}

	static LL2StorePresenter LL2Store()
	{
		// Builds only the store screen, so the caller must already have made the song management
		// scene, either directly or through PackDetails.
		LL2StorePresenter store = Screen<LL2StoreView, LL2StorePresenter>(ScreenMenuManager.PANEL_STORE);
		store.m_playerInfoBar = PlayerInfoBar();
		// This is the popup the no-server test casts to TWSErrorAlertPopupPresenter and waits on
		// to open.
		store.m_loadFailedAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		LL2SongStoreView paid = store.View.m_storePaidView;
		paid.m_listView = List<LL2SongStoreListView, LL2SongStoreListPresenter, LL2SongStoreCellPresenter>(paid);
		paid.m_genreListView = List<LL2SongStoreGenreListView, LL2SongStoreGenreListPresenter, LL2SongStoreGenreCellPresenter>(paid);
		paid.gameObject.AddComponent<LL2SongStorePresenter>().m_purchaseSongPackDialogSequencePresenter = Purchases();
		return store;
	}

	[Fact]
	public void LL2StoreListsTheUnownedPacksFiltersThemByGenreAndOpensAPacksDetails()
	{
		StartServices<LL2ServiceLoader>();
		// PackDetails builds the LL2 scene and the details screen before the store, so tapping a
		// pack has a details screen to reach. Only the pack name label is kept.
		SpriteText detailsName = PackDetails(false).Item7;
		LL2StorePresenter store = LL2Store();
		LL2SongStoreView paid = store.View.m_storePaidView;

		Go(StoreScreen.PLACE);
		RunUntil(() => paid.ListView.ScrollList.Count > 0);
		Assert.Equal(Str("MSStore"), store.m_playerInfoBar.View.TitleLabel.Text);
		// No pack is owned yet, so all three appear; sorting keeps the list's own order out of the
		// comparison.
		Assert.Equal(new[] { "Echo Lane Hits", "Free Picks", "Starter Pack" }, Shown<LL2SongStoreCellView>(paid.ListView).OrderBy(n => n));
		Assert.False(paid.GenreListView.gameObject.active);

		// The genre list stays hidden until the genre button is tapped, and it fills on the next
		// player loop step.
		Tap(paid.GenreButton);
		PlayerLoop.Step();
		Assert.Equal(GenreModel.GENRES.Select(g => g.GenreName), Shown<LL2SongStoreGenreCellView>(paid.GenreListView));
		// Choosing Rock closes the genre list and relabels the button at once. The filtered packs,
		// Free Picks and Starter Pack, show only after a step.
		Tap(Cell<LL2SongStoreGenreCellView>(paid.GenreListView, "Rock").Button);
		Assert.False(paid.GenreListView.gameObject.active);
		Assert.Equal("Rock", paid.GenreButton.Text);
		PlayerLoop.Step();
		Assert.Equal(new[] { "Free Picks", "Starter Pack" }, Shown<LL2SongStoreCellView>(paid.ListView).OrderBy(n => n));

		Tap(Cell<LL2SongStoreCellView>(paid.ListView, "Starter Pack").Button);
		Assert.Same(PackDetailsScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Equal("Starter Pack", detailsName.Text);
		// Leaving for the details screen empties the store's list.
		Assert.Equal(0, paid.ListView.ScrollList.Count);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// With the server out of reach the store tells so and shows no packs.
	/// </summary>
	[Fact]
	public void LL2StoreWithoutTheServerOpensTheNetworkAlert()
	{
		StartServices<LL2ServiceLoader>();
		m_server.Dispose();
		SongMgmtScene<LL2MainAppPresenter>();
		LL2StorePresenter store = LL2Store();

		Go(StoreScreen.PLACE);
		TWSErrorAlertPopupPresenter alert = (TWSErrorAlertPopupPresenter)store.m_loadFailedAlertPresenter;
		RunUntil(() => alert.IsOpen);
		Assert.True(alert.IsOpen);
		// The open alert and the model's error state are awaited separately. The error type must
		// be NETWORK, and no pack cell is made.
		RunUntil(() => Service<StoreModel>().IsError);
		Assert.Equal(ErrorType.NETWORK, Service<StoreModel>().ErrorType);
		Assert.Equal(0, store.View.m_storePaidView.ListView.ScrollList.Count);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// A song's sample plays from its cell; the pack is bought through the purchase dialogs, over
	/// the scene's alert layer, and the screen then shows it owned, its songs once on a second visit.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PackDetailsPlaysASongsSampleAndBuysThePack(bool dl)
	{
		StartServices(dl);
		// 150 gold notes cover the 100 price shown below and leave 50 after the purchase.
		GoldNotes(150);
		StoreModel store = LoadedStore();
		store.SelectedSongPack = store.SongPacks.First(p => p.PackName == "Starter Pack");
		(PurchaseSongPackDialogSequencePresenter purchase, PlayerInfoView bar, ListView list, PackDetailsBuyButton buy, SpriteText price, SpriteText owned, _) = PackDetails(dl);

		Go(PackDetailsScreen.PLACE);
		// The scene's modal alert layer is found by type. It stays inactive until the buy button
		// opens the confirmation dialog.
		GameObject layer = ((SongMgmtAppView)Object.FindObjectOfType(typeof(SongMgmtAppView))).ModalAlertView.gameObject;
		Assert.False(layer.active);
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Shown<AbstractCellViewContent>(list));
		Assert.Equal("100", price.Text);
		Assert.True(buy.gameObject.active);
		Assert.False(owned.gameObject.active);

		// The sample controls live inside the song's cell; id 1002, checked on the sample player,
		// is Second Verse's.
		SamplePlayControlsView sample = Cell<AbstractCellViewContent>(list, "Second Verse").GetComponentInChildren<SamplePlayControlsView>();
		Tap(sample.PlayButton);
		// Playback starts only after loop steps, hence the wait. Pausing is checked straight after
		// the tap, with no wait.
		RunUntil(() => sample.audio.isPlaying);
		Assert.Equal("1002", Service<SongSamplePlayerModel>().Song.Id);
		Assert.True(sample.PlayButton.IsHidden());
		Assert.False(sample.PauseButton.IsHidden());
		Tap(sample.PauseButton);
		Assert.False(sample.audio.isPlaying);
		Assert.False(sample.PlayButton.IsHidden());

		// The alert layer stays active from the confirmation through the completion alert, and
		// goes inactive only when the completion alert is dismissed.
		Tap(buy);
		Assert.True(layer.active);
		Tap(purchase.m_confirmationAlertPresenter.View.ConfirmButton);
		RunUntil(() => purchase.m_purchaseCompleteAlertPresenter.IsOpen);
		Assert.True(layer.active);
		Tap(purchase.m_purchaseCompleteAlertPresenter.View.CancelButton);
		Assert.False(layer.active);
		Assert.True(store.SelectedSongPack.IsOwned);
		Assert.False(buy.gameObject.active);
		Assert.True(owned.gameObject.active);
		Assert.Equal(Str("PSLAlreadyOwnLabel"), owned.Text);
		// Ownership and the swap from buy button to owned label are visible right after the
		// dismissal, but the bar's gold notes label changes later, hence the wait for 50.
		RunUntil(() => bar.m_goldNotesLabel.Text == "50");
		Assert.Equal("50", bar.m_goldNotesLabel.Text);

		Go(PackDetailsScreen.PLACE);
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Shown<AbstractCellViewContent>(list));
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// DL's store opens on the packs not yet owned; its library tab lists the owned songs.
	/// </summary>
	[Fact]
	public void DLStoreShowsThePacksToGetAndTheLibraryTabTheOwnedSongs()
	{
		StartServices<DLServiceLoader>();
		StoreModel store = LoadedStore();
		GoldNotes(100);
		// Buying pack 3001 with exactly its 100 gold notes, before the scene is built, makes its
		// two songs owned; the wait confirms this.
		store.PurchasePack("3001");
		RunUntil(() => store.StoreLibrarySongs.Count == 2);
		SongMgmtScene<DLMainAppPresenter>();
		DLSongStorePresenter screen = Screen<DLSongStoreView, DLSongStorePresenter>(ScreenMenuManager.PANEL_STORE);
		screen.m_playerInfoPresenter = Part<DLPlayerInfoPresenter, PlayerInfoView>();
		DLSongPackStoreView paid = screen.View.m_storePaidView;
		paid.m_listView = List<DLSongStoreListView, DLSongStoreListPresenter, DLSongStoreCellPresenter>(paid);
		paid.m_genreListView = List<SongStoreGenreListView, SongStoreGenreListPresenter, SongStoreGenreCellPresenter>(paid);
		paid.gameObject.AddComponent<DLSongPackStorePresenter>().m_purchaseSongPackDialogSequencePresenter = Purchases();
		DLLibraryStoreView library = screen.View.m_libraryView;
		library.m_listView = List<StoreLibraryListView, StoreLibraryListPresenter, LibrarySongCellPresenter>(library);
		DLLibraryStorePresenter libraryPresenter = library.gameObject.AddComponent<DLLibraryStorePresenter>();
		libraryPresenter.m_deleteConfirmationAlertPresenter = Popup<DeleteConfirmationAlertPresenter, MBModalAlertPopupView>();
		libraryPresenter.m_libraryDownloadFailedAlertPresenter = Popup<LibraryDownloadFailedAlertPresenter, MBModalAlertPopupView>();

		Go(StoreScreen.PLACE);
		Assert.Equal("Get Songs", screen.View.SongPacksTab.Text);
		Assert.True(screen.View.SongPacksTab.Value);
		// The Starter Pack is owned, so DL's paid list shows only the other two packs.
		Assert.Equal(new[] { "Echo Lane Hits", "Free Picks" }, Shown<DLSongStoreCellView>(paid.ListView).OrderBy(n => n));

		// Switching to the library tab empties the paid list and fills the library with the two
		// owned songs.
		Tap(screen.View.SongLibraryTab);
		RunUntil(() => library.ListView.ScrollList.Count == 2);
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Shown<LibrarySongCellView>(library.ListView).OrderBy(n => n));
		Assert.Equal(0, paid.ListView.ScrollList.Count);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// The shared store: its tabs wait for the store to load, then show the paid packs or the free
	/// songs not yet owned.
	/// </summary>
	[Fact]
	public void StoreTabsSwitchBetweenThePaidPacksAndTheFreeSongs()
	{
		StartServices<LL2ServiceLoader>();
		SongMgmtScene<LL2MainAppPresenter>();
		StorePresenter screen = Screen<StoreView, StorePresenter>(ScreenMenuManager.PANEL_STORE);
		StoreView view = screen.View;
		view.m_storePaidView.m_listView = List<StorePaidListView, StorePaidListPresenter, SongPackCellPresenter>(view.m_storePaidView);
		view.m_storePaidView.gameObject.AddComponent<StorePaidPresenter>().m_purchaseSongPackDialogSequencePresenter = Purchases();
		view.m_storeFreeView.m_listView = List<StoreFreeListView, StoreFreeListPresenter, FreeSongCellPresenter>(view.m_storeFreeView);
		StoreFreePresenter free = view.m_storeFreeView.gameObject.AddComponent<StoreFreePresenter>();
		free.m_freeDownloadFailedAlertPresenter = Popup<FreeDownloadFailedAlertPresenter, MBModalAlertPopupView>();
		free.m_playTasteAlertFailedPresenter = Popup<PlayTasteFailedAlertPresenter, MBModalAlertPopupView>();
		free.m_noFreeSongsAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();

		Go(StoreScreen.PLACE);
		UIStateToggleBtn paidTab = view.GetSubviewTab(StoreSubViewType.PAID), freeTab = view.GetSubviewTab(StoreSubViewType.FREE);
		Assert.Equal(Str("MSFree"), freeTab.Text);
		// The free tab stays disabled until the store has loaded. StateNum 1 marks the selected
		// tab, here the paid one.
		Assert.False(freeTab.controlIsEnabled);
		RunUntil(() => freeTab.controlIsEnabled);
		Assert.Equal(1, paidTab.StateNum);
		Assert.Equal(new[] { "Echo Lane Hits", "Free Picks", "Starter Pack" }, Shown<SongPackCellView>(view.m_storePaidView.ListView).OrderBy(n => n));

		// Tapping the free tab swaps the tab states to 0 and 1, empties the paid list and lists
		// the two free songs. With songs to show, the no-free-songs alert stays closed.
		Tap(freeTab);
		PlayerLoop.Step();
		Assert.Equal(StoreSubViewType.FREE, Service<StoreModel>().ActiveSubview);
		Assert.Equal(new[] { 0, 1 }, new[] { paidTab.StateNum, freeTab.StateNum });
		Assert.Equal(0, view.m_storePaidView.ListView.ScrollList.Count);
		Assert.Equal(new[] { "Open Air", "Open Road" }, Shown<FreeSongCellView>(view.m_storeFreeView.ListView).OrderBy(n => n));
		Assert.False(free.m_noFreeSongsAlertPresenter.IsOpen);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// Open levels go on to the venues with the level chosen; a locked one opens its popup; the
	/// charts link shows the song's charts.
	/// </summary>
	[Fact]
	public void DifficultySelectionStartsAnOpenLevelExplainsALockedOneAndLinksToTheCharts()
	{
		StartServices<LL2ServiceLoader>();
		LibrarySongModel song = OwnedSong();
		GamePlayModel gamePlay = Service<GamePlayModel>();
		// The game-play model is prepared with the owned song and loaded before the screens are
		// built; the difficulty screen then shows that song's title.
		gamePlay.PrepareToPlay(song);
		RunUntil(() => gamePlay.IsLoaded);
		LL2SongScreens();
		LL2DifficultySelectionPresenter screen = (LL2DifficultySelectionPresenter)Object.FindObjectOfType(typeof(LL2DifficultySelectionPresenter));

		Go(DifficultySelectionScreen.PLACE);
		Assert.Equal("Morning Lights", screen.View.TitleLabel.Text);
		LL2DifficultyLevelView[] levels = screen.m_difficultyLevels.Select(l => l.View).ToArray();
		Assert.Equal(new[] { "GDBegginer", "GDEasy", "GDMedium", "GDHard", "GDExpert" }.Select(Str), levels.Select(l => l.Label.Text));
		// Levels 0 and 1 have their lock hidden and are open; levels 2 to 4 show the lock.
		Assert.Equal(new[] { true, true, false, false, false }, levels.Select(l => l.Locked.IsHidden()));

		// Tapping the locked level 2 opens the popup, whose header is the Medium label followed by
		// " Locked".
		Tap(levels[2].Button);
		Assert.True(screen.m_lockedPopupPresenter.IsOpen);
		Assert.Equal(Str("GDMedium") + " Locked", screen.m_lockedPopupPresenter.View.HeaderLabel.Text);
		Tap(screen.m_lockedPopupPresenter.View.CancelButton);

		// The open level 1 moves to venue selection and stores 1 as the chosen difficulty; the
		// venue screen's back button returns to difficulty selection.
		Tap(levels[1].Button);
		Assert.Same(VenueSelectionScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Equal(1, gamePlay.Difficulty.DifficultyLevel);
		Tap(((VenueSelectionPresenter)Object.FindObjectOfType(typeof(VenueSelectionPresenter))).View.BackButton);
		Assert.Same(DifficultySelectionScreen.PLACE, Service<AppController>().CurrentPlace);

		// The charts link passes on the same song instance, which Assert.Same checks.
		Tap(screen.View.ViewChartsButton);
		Assert.Same(ViewChartsScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Same(song, Service<ViewChartsModel>().Song);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// A level of the song's charts opens its global leader board.
	/// </summary>
	[Fact]
	public void ViewChartsShowsTheSongsLevelsAndOpensALevelsLeaderBoard()
	{
		StartServices<LL2ServiceLoader>();
		LibrarySongModel song = OwnedSong();
		// The charts model gets its song before the screens are built; no game-play preparation is
		// needed for this screen.
		Service<ViewChartsModel>().Song = song;
		LL2SongScreens();
		LL2ViewChartsPresenter screen = (LL2ViewChartsPresenter)Object.FindObjectOfType(typeof(LL2ViewChartsPresenter));

		Go(ViewChartsScreen.PLACE);
		Assert.Equal(Str("HSDTitle"), screen.m_playerInfoBar.View.TitleLabel.Text);
		Assert.Equal("Morning Lights", screen.View.TitleLabel.Text);
		Assert.Equal("The Placeholders", screen.View.AlbumAndTimeLabel.Text);
		LL2DifficultyLevelView[] levels = screen.m_difficultyLevels.Select(l => l.View).ToArray();
		Assert.Equal(Str("GDEasy"), levels[1].Label.Text);
		Assert.Equal(new[] { true, true, false, false, false }, levels.Select(l => l.Locked.IsHidden()));

		// Tapping the open level 1 fills the leader board model with this song, level 1 and the
		// GLOBAL region, and moves to the board.
		Tap(levels[1].Button);
		LeaderBoardModel board = Service<LeaderBoardModel>();
		Assert.Same(LeaderBoardScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Same(song, board.Song);
		Assert.Equal(1, board.DifficultyLevel.DifficultyLevel);
		Assert.Equal(RegionType.GLOBAL, board.CurRegionType);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// A venue needs the player's song stars; an open one is remembered, then the tutorial comes
	/// first until it has been seen, and after it the game.
	/// </summary>
	[Fact]
	public void VenueSelectionOpensOnlyVenuesEarnedByStarsAndStartsTheTutorialOrTheGame()
	{
		StartServices<LL2ServiceLoader>();
		OwnedSong();
		LL2SongScreens();
		((MainAppPresenter)Service<AppController>()).Bind();
		List<object> levels = new List<object>();
		// Every level load request is appended to this list, which the final assertion reads.
		PlayerLoop.LevelLoader = levels.Add;
		VenueSelectionPresenter screen = (VenueSelectionPresenter)Object.FindObjectOfType(typeof(VenueSelectionPresenter));

		Go(VenueSelectionScreen.PLACE);
		ListView list = screen.m_listPresenter.View;
		// A venue cell's first field holds its lock text: blank for Late Night, which needs 0
		// stars, and the locked format filled with 3 for Stadium.
		VenueCellView lateNight = Cell<VenueCellView>(list, ""), stadium = Cell<VenueCellView>(list, string.Format(Str("VSLockedFormat"), 3));
		Assert.Equal("Late Night", lateNight.VenueName.Text);
		Assert.True(lateNight.LockedOverlay.IsHidden());
		Assert.False(stadium.LockedOverlay.IsHidden());

		// Tapping the locked Stadium leaves the place unchanged. The open Late Night is saved
		// under the SelectedVenue preference and, because the tutorial flag is not yet set, leads
		// to the tutorial place.
		Tap(stadium.Button);
		Assert.Same(VenueSelectionScreen.PLACE, Service<AppController>().CurrentPlace);
		Tap(lateNight.Button);
		Assert.Equal((int)Venue.LateNight, PlayerPrefs.GetInt("SelectedVenue"));
		Assert.Same(TutorialScreen.PLACE, Service<AppController>().CurrentPlace);

		// With the tutorial marked seen, going back shows the two venues again, and tapping Late
		// Night now records a single level load with the value 2.
		PlayerPrefs.SetInt(LL2TutorialPresenter.PREF_SEEN_TUTORIAL, 1);
		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		PlayerLoop.Step();
		Assert.Equal(2, list.ScrollList.Count);
		Tap(Cell<VenueCellView>(list, "").Button);
		PlayerLoop.Step();
		Assert.Equal(new object[] { 2 }, levels);
		Assert.Empty(PlayerLoop.Errors);
	}

	static void StartServices(bool dl)
	{
		// Picks the DL or the LL2 loader from the theories' flag.
		if (dl)
		{
			StartServices<DLServiceLoader>();
		}
		else
		{
			StartServices<LL2ServiceLoader>();
		}
	}

	static void LeaderBoardScene(bool dl)
	{
		// DL builds only its scene and the shared leader board screens. LL2 builds all of its song
		// screens, which already include its own leader board screens.
		if (dl)
		{
			SongMgmtScene<DLMainAppPresenter>();
			LeaderBoardScreens(true);
		}
		else
		{
			LL2SongScreens();
		}
	}

	/// <summary>
	/// Every song of the store is listed by title; LL2 opens the tapped song's charts, DL its
	/// first level's board, here without scores.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LeaderBoardSongSelectionListsTheSongsAndOpensTheTappedOne(bool dl)
	{
		StartServices(dl);
		LeaderBoardScene(dl);
		LeaderBoardSongSelectionView view = (LeaderBoardSongSelectionView)Object.FindObjectOfType(typeof(LeaderBoardSongSelectionView));

		Go(LeaderBoardSongSelectionScreen.PLACE);
		RunUntil(() => view.m_listView.ScrollList.Count > 0);
		// Compared in list order, with no sorting: the five store songs must arrive ordered by
		// title.
		Assert.Equal(new[] { "Morning Lights", "Night Drive", "Open Air", "Open Road", "Second Verse" }, Shown<LeaderBoardSongSelectionCellView>(view.m_listView));

		// Night Drive is song 1003. DL opens its board at level 0 and waits for the no-scores
		// message; LL2 opens the song's charts instead.
		Tap(Cell<LeaderBoardSongSelectionCellView>(view.m_listView, "Night Drive").Button);
		if (dl)
		{
			Assert.Same(LeaderBoardScreen.PLACE, Service<AppController>().CurrentPlace);
			Assert.Equal("1003", Service<LeaderBoardModel>().Song.Id);
			Assert.Equal(0, Service<LeaderBoardModel>().DifficultyLevel.DifficultyLevel);
			LeaderBoardView board = (LeaderBoardView)Object.FindObjectOfType(typeof(LeaderBoardView));
			RunUntil(() => board.EmptyListLabel.Text == LStr.Get("LBNoScoresMessage"));
			Assert.Equal(Str("LBNoScoresMessage"), board.EmptyListLabel.Text);
		}
		else
		{
			Assert.Same(ViewChartsScreen.PLACE, Service<AppController>().CurrentPlace);
			Assert.Equal("1003", Service<ViewChartsModel>().Song.Id);
		}
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// The board shows the level's ranked scores under its region tabs; another tab loads that
	/// region's board, and the footer asks for the next page, which ends the list.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LeaderBoardShowsRankedScoresByRegionAndPagesOn(bool dl)
	{
		StartServices(dl);
		StoreModel store = LoadedStore();
		LeaderBoardModel model = Service<LeaderBoardModel>();
		// The board's song and level are set on the model before the scene is built, so the first
		// Go shows song 1001 at level 1.
		model.Song = store.AllSongs.First(s => s.Id == "1001");
		model.DifficultyLevel = new DifficultyLevelModel(1, true, 0, 0);
		LeaderBoardScene(dl);
		LeaderBoardPresenter board = (LeaderBoardPresenter)Object.FindObjectOfType(typeof(LeaderBoardPresenter));
		LeaderBoardListView list = board.m_listPresenter.View;
		RegionTabView[] tabs = board.m_regionTabBarPresenter.View.Tabs;

		Go(LeaderBoardScreen.PLACE);
		RunUntil(() => list.ScrollList.Count > 0);
		// The header joins the title, the artist and the level's label with " - ".
		Assert.Equal("Morning Lights - The Placeholders - " + Str("GDEasy"), board.View.SongArtistDifficultyLevelLabel.Text);
		Assert.Equal(new[] { "Global", "Country", "State", "City" }, tabs.Select(t => t.TabButton.Text));
		Assert.Equal(new[] { 1, 0, 0, 0 }, tabs.Select(t => t.TabButton.StateNum));
		// The first field of a score cell is its rank label, so Shown reads ranks here; names come
		// from PlayerNameLabel.
		Assert.Equal(new[] { "1", "2", "3" }, Shown<LeaderBoardScoreCellView>(list));
		Assert.Equal(new[] { "Ana", "Ben", "Cy" }, list.ScrollList.GetComponentsInChildren<LeaderBoardScoreCellView>().Select(c => c.PlayerNameLabel.Text));

		// The model's region changes at the tap, while the tab states and rows change only once
		// the country board has loaded. That board also holds three scores.
		Tap(tabs[1].TabButton);
		Assert.Equal(RegionType.COUNTRY, model.CurRegionType);
		RunUntil(() => model.IsLoaded);
		Assert.Equal(new[] { 0, 1, 0, 0 }, tabs.Select(t => t.TabButton.StateNum));
		Assert.Equal(3, list.ScrollList.GetComponentsInChildren<LeaderBoardScoreCellView>().Length);

		LeaderBoardFooterCellView footer = list.ScrollList.GetComponentInChildren<LeaderBoardFooterCellView>();
		// The footer offers 50 more. After its tap the footer disappears and MoreBelow turns
		// false, but the row count stays at three, so the next page added no scores.
		Assert.Equal("50 More", footer.MoreButton.Text);
		Tap(footer.MoreButton);
		RunUntil(() => list.ScrollList.GetComponentInChildren<LeaderBoardFooterCellView>() == null);
		Assert.False(model.MoreBelow);
		Assert.Equal(3, list.ScrollList.GetComponentsInChildren<LeaderBoardScoreCellView>().Length);
		Assert.Empty(PlayerLoop.Errors);
	}
}
