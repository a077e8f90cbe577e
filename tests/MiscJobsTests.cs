using System.Linq;
using Server;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Handles, song results, credit boosts, ads, challenges and the gold note store, on the LL2
/// services and the game server stand-in.
/// </summary>
public class MiscJobsTests : SceneKit
{
	/// <summary>
	/// The three presenter fields are null until scene 1 has loaded through StartApp's level
	/// loader.
	/// </summary>
	private LL2SongResultsPresenter m_results;
	private HandleSelectionPresenter m_handles;
	private LL2GoldNoteStorePresenter m_goldNoteStore;

	/// <summary>
	/// The first scene's services and song library, kept across scenes.
	/// </summary>
	public MiscJobsTests()
	{
		// xUnit makes a new instance for each test, so the services start afresh after SceneKit's
		// constructor has reset the engine.
		StartServices<LL2ServiceLoader>();
	}

	/// <summary>
	/// The song-management scene as LL2 holds it, with the main menu, song results, handle
	/// selection and gold note store panels.
	/// </summary>
	private void LL2SongMgmtScene()
	{
		// This must come first: Screen looks up the ScreenMenuManager that SongMgmtScene creates.
		SongMgmtScene<LL2MainAppPresenter>();
		Screen<LL2MainMenuView, LL2MainMenuPresenter>(ScreenMenuManager.PANEL_MAIN_MENU).m_multiplayerComingSoonPopup =
			Popup<MultiPlayerComingSoonAlertPresenter, MBModalAlertPopupView>();

		m_results = Screen<LL2SongResultsView, LL2SongResultsPresenter>(ScreenMenuManager.PANEL_SONG_RESULTS);
		LL2SongResultsView view = m_results.GetComponent<LL2SongResultsView>();
		// The view needs three gold star placements.
		view.m_stars = Views<GoldStarViewPlacement>(3, view.transform);
		m_results.m_songThumbnailPresenter = view.m_albumThumbnail.gameObject.AddComponent<SongThumbnailPresenter>();
		m_results.m_starsPresenter = m_results.gameObject.AddComponent<SongStarsPresenter>();
		// There are four rank buttons. In the results test the fourth one (US city) ends up
		// inactive, so RankLabel gives null for it.
		m_results.m_rankGlobalButtonPresenter = RankButton(m_results);
		m_results.m_rankCountryButtonPresenter = RankButton(m_results);
		m_results.m_rankUSStateOrNonUSCityButtonPresenter = RankButton(m_results);
		m_results.m_rankUSCityButtonPresenter = RankButton(m_results);
		m_results.m_multiplayerComingSoonPopup = Popup<MultiPlayerComingSoonAlertPresenter, MBModalAlertPopupView>();

		m_handles = Screen<HandleSelectionView, HandleSelectionPresenter>(ScreenMenuManager.PANEL_HANDLE_SELECTION);
		// Three suggested-handle buttons; the handle test compares their texts with the model's
		// suggestions.
		m_handles.GetComponent<HandleSelectionView>().m_suggestedHandleButtons = Views<LLButtonPlacement>(3, m_handles.transform);
		m_handles.m_setHandleFailedAlertPresenter = Popup<SetHandleFailedAlertPresenter, MBModalAlertPopupView>();

		m_goldNoteStore = Screen<LL2GoldNoteStoreView, LL2GoldNoteStorePresenter>(ScreenMenuManager.PANEL_GOLD_NOTE_STORE);
		GameObject goldNotes = m_goldNoteStore.gameObject;
		goldNotes.AddComponent<GoldNoteStoreServiceRegistration>();
		goldNotes.AddComponent<TWGoldNoteStoreModel>();
		// One stub pack of 100 gold notes, parented under the store screen's object beside the
		// store model.
		StubGoldNotePackModel pack = new GameObject("pack").AddComponent<StubGoldNotePackModel>();
		pack.transform.parent = goldNotes.transform;
		pack.m_goldNotesQty = 100;
		pack.m_packItemId = "gold_notes_100";
		// Builds the pack list view under the store screen and keeps its list presenter.
		m_goldNoteStore.m_packListPresenter = List<GoldNoteStorePackListView, GoldNoteStorePackListPresenter, GoldNotePackCellPresenter>(m_goldNoteStore)
			.GetComponent<GoldNoteStorePackListPresenter>();
		m_goldNoteStore.m_purchaseFailedAlertPresenter = Popup<GoldNotePurchaseFailedAlertPresenter, MBModalAlertPopupView>();
		m_goldNoteStore.m_purchaseConfirmationAlertPresenter = Popup<GoldNotePurchaseConfirmationAlertPresenter, MBModalAlertPopupView>();
		m_goldNoteStore.m_playerInfoBar = PlayerInfoBar();
	}

	/// <summary>
	/// Starts the app as the first scene does; scene 1 is the song-management scene.
	/// </summary>
	private AppController StartApp()
	{
		GameObject start = new GameObject("start");
		// Keeps the app object alive when scene 1 is loaded.
		Object.DontDestroyOnLoad(start);
		LL2MainAppPresenter app = start.AddComponent<LL2MainAppPresenter>();
		start.AddComponent<LL2MainAppPresenterServiceRegistration>();
		PlayerLoop.LevelLoader = level =>
		{
			// Only level 1 builds a scene; any other level loads nothing.
			if ((int)level == 1)
			{
				LL2SongMgmtScene();
			}
		};
		app.StartApp();
		return app;
	}

	/// <summary>
	/// A downloaded song made ready to play and its difficulty chosen, as song and difficulty
	/// selection do.
	/// </summary>
	private static GamePlayModel PreparedSong()
	{
		GamePlayModel game = Service<GamePlayModel>();
		game.PrepareToPlay(OwnedSong());
		// Stops on either state, and the assertion then reports the model's error message if
		// loading failed.
		RunUntil(() => game.IsLoaded || game.IsError);
		Assert.True(game.IsLoaded, game.ErrorMessage);
		game.Difficulty = new DifficultyLevelModel(1, true, 0, 0);
		return game;
	}

	/// <summary>
	/// What GameModel.UpdatePostGame does when the song has ended.
	/// </summary>
	private static void EndSong(int points, int stars)
	{
		GamePlayModel game = Service<GamePlayModel>();
		game.Score.Points = points;
		game.Score.Stars = stars;
		Service<SongLibraryModel>().SaveResult(game);
		// The result is saved before the results load starts; the results test then finds its 8000
		// points shown as a new personal best.
		ServiceLocator.Get.StartCoroutine(Service<SongResultsModel>().LoadCoroutine());
		NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_PREPARE_ADS);
		NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_COMPLETE);
	}

	private static string RankLabel(RegionRankButtonPresenter button)
	{
		// An inactive button gives null, so the expected label arrays can mark hidden buttons.
		return button.gameObject.active ? button.View.RankLabel.Text : null;
	}

	[Fact]
	public void PlayerWithATemporaryHandleChoosesAFreeOneOnTheHandleScreenThenGetsRanked()
	{
		PreparedSong();
		// No handle is ever set in this test, so HandleModel still holds a temporary one.
		Service<GamePlayModel>().Score.Points = 8000;
		AppController app = StartApp();
		// With a temporary handle, the app goes on to handle selection instead, which is what the
		// wait below expects.
		app.GoToPlace(SongResultsScreen.PLACE);
		HandleSelectionModel suggestions = Service<HandleSelectionModel>();
		RunUntil(() => app.CurrentPlace == HandleSelectionScreen.PLACE && suggestions.IsLoaded);

		Assert.True(Service<HandleModel>().IsHandleTemp);
		HandleSelectionView view = m_handles.View;
		// The first suggestion is the device name followed by "1".
		Assert.Equal(SystemInfo.deviceName + "1", suggestions.SuggestedHandles[0]);
		Assert.Equal(suggestions.SuggestedHandles, view.SuggestedHandleButtons.Select(b => b.Text));

		view.CustomHandleTextField.Text = "Ana";
		RunUntil(() => view.CheckingLabel.Text == Str("SHNameNotAvailable"));
		Assert.Equal(Str("SHNameNotAvailable"), view.CheckingLabel.Text);
		// Save stays disabled while the checked name is unavailable.
		Assert.False(view.SaveButton.controlIsEnabled);
		view.CustomHandleTextField.Text = "Dana";
		// The second name is accepted, which enables Save and sets the "available" label.
		RunUntil(() => view.SaveButton.controlIsEnabled);
		Assert.Equal(Str("SHNameAvailable"), view.CheckingLabel.Text);

		Tap(view.SaveButton);
		// Saving takes the app back to the results, which are now ranked under the new handle.
		RunUntil(() => app.CurrentPlace == SongResultsScreen.PLACE && Service<SongResultsModel>().IsLoaded);
		Assert.Equal("Dana", Service<HandleModel>().Handle);
		Assert.True(Service<HandleModel>().HasHandle);
		Assert.Equal("2", RankLabel(m_results.m_rankGlobalButtonPresenter));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void AfterASongTheResultsWaitForTheInterstitialThenShowTheScoreAndItsRanks()
	{
		// The handle is set first so the results open directly, without the handle screen.
		SetHandle("Dana");
		PreparedSong();
		AppController app = StartApp();
		float songEnd = Time.time;
		EndSong(8000, 3);

		Frames(150);
		// After 150 frames the app is still on the main menu while the results wait.
		Assert.Same(MainMenuScreen.PLACE, app.CurrentPlace);
		RunUntil(() => app.CurrentPlace == SongResultsScreen.PLACE);
		// The results appear 9 to 10 seconds of frame time after the song ended.
		Assert.InRange(Time.time - songEnd, 9f, 10f);
		LL2SongResultsView view = (LL2SongResultsView)m_results.View;
		// The first "%@" in the format string is replaced by the score.
		Assert.Equal(TWUtils.ReplaceFirst(Str("ReportScoreFormat"), "%@", "8000"), view.ScoreLabel.Text);
		Assert.Equal(Str("ReportNewPersonalBestTitle"), view.NewHighScoreLabel.Text);
		// Global shows rank 2, country and state offer to be set, and the US city button is
		// inactive.
		Assert.Equal(new[] { "2", "Click to set", "Click to set", null }, new[] { m_results.m_rankGlobalButtonPresenter, m_results.m_rankCountryButtonPresenter,
			m_results.m_rankUSStateOrNonUSCityButtonPresenter, m_results.m_rankUSCityButtonPresenter }.Select(RankLabel));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void CreditBoostsLoadAtStartAndABoughtOneIsKeptForTheNextStart()
	{
		StartApp();
		CreditBoostModel boost = Service<CreditBoostModel>();
		RunUntil(() => boost.IsLoaded && boost.CreditBoostMax == GameServer.MaxCreditBoosts);
		Assert.Equal(0, boost.CreditBoost);

		// Exactly the price, so the purchase leaves a balance of 0.
		GoldNotes(GameServer.CreditBoostPrice);
		Outcome(() => boost.PurcahseCreditBoost(), LLNotifications.PURCHASE_CREDIT_BOOST_SUCCESS);
		Assert.Equal(1, boost.CreditBoost);
		Assert.Equal(0, Service<MyGoldNotesModel>().Qty);

		// The model of the next start has them before the server answers.
		CreditBoostModel next = new GameObject("next start").AddComponent<TWCreditBoostModel>();
		Assert.Equal(1, next.CreditBoost);
		Assert.Equal(GameServer.MaxCreditBoosts, next.CreditBoostMax);
	}

	/// <summary>
	/// Each banner cell bound moves the rotation on, which starts at the second ad of the reply (a
	/// ticker with no image); the first is a banner image, whose tap opens the pack it links to.
	/// </summary>
	[Fact]
	public void BannerCellsTakeTheAdsInTurnAndShowTheBannersImage()
	{
		StartApp();
		// The app asks for the ads as it starts loading the store, which takes more replies.
		RunUntil(() => Service<StoreModel>().IsLoaded);
		AdManagerModel ads = Service<AdManagerModel>();
		// Builds the factory's cell and background prefabs as the scene holds them: a renderer,
		// the mesh that shows the ad content, the cell presenter and the background's button.
		LL2FullCellAdCellFactory factory = new GameObject("ad cell factory").AddComponent<LL2FullCellAdCellFactory>();
		factory.m_cellPrefab = new GameObject("ad cell").AddComponent<LL2FullCellAdCellView>();
		factory.m_cellPrefab.gameObject.AddComponent<MeshRenderer>();
		factory.m_cellPrefab.m_adContent = factory.m_cellPrefab.gameObject.AddComponent<ClippableMeshView>();
		factory.m_cellPrefab.gameObject.AddComponent<LL2FullCellAdCellPresenter>();
		factory.m_cellBkgPrefab = new GameObject("cell bkg").AddComponent<CellViewBkg>();
		factory.m_cellBkgPrefab.m_button = factory.m_cellBkgPrefab.gameObject.AddComponent<ContainerClippingUIListButton>();
		// as SongSelectionListPresenter makes its ad cell each time it builds the list
		LL2FullCellAdCellPresenter[] cells = new LL2FullCellAdCellPresenter[2];
		int[] shown = new int[2];
		for (int i = 0; i < cells.Length; i++)
		{
			cells[i] = factory.GetInstance().GetPresenter<LL2FullCellAdCellPresenter>();
			cells[i].Reset();
			cells[i].Bind();
			// Reads the banner id right after each Bind; the ids come back as 2 and then 1.
			shown[i] = ads.GetBannerAd().IdNum;
		}
		// The second cell's image arrives asynchronously, so frames run until its texture is set.
		RunUntil(() => cells[1].View.AdContent.renderer.material.mainTexture != null);

		Assert.Equal(new[] { 2, 1 }, shown);
		Assert.Equal(1, ((Texture2D)cells[1].View.AdContent.renderer.material.mainTexture).width);

		AwayTo(PackDetailsScreen.PLACE);
		Tap(cells[1].View.Button);
		Assert.Same(PackDetailsScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Equal("Echo Lane Hits", Service<StoreModel>().SelectedSongPack.PackName);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void ChallengesAreJoinedWithTheirStoreSongsAndPlayedOnlyFromTheLibrary()
	{
		// Buys the Starter Pack and waits until song 1001 is in the library.
		LibrarySongModel owned = OwnedSong();
		IChallengesModel challenges = Service<IChallengesModel>();
		// FakeChallengesModel makes its list on unloading; GameModel sends the challenges.
		challenges.Unload();
		foreach (int songId in new[] { 1001, 1003, 4242 })
		{
			challenges.SendChallenge(new Challenge("Anonymous", new PerformanceData { SongId = songId, Level = DifficultyLevel.Hard }));
		}
		MultiplayerChallengesModel model = new GameObject("challenges screen").AddComponent<MultiplayerChallengesModel>();
		model.Load();
		RunUntil(() => model.IsLoaded || model.IsError);
		// The challenge for 4242 is dropped; it is missing from the joined list.
		Assert.Equal(new[] { "1001", "1003" }, model.Challenges.Select(c => c.Song.Id));

		// Song 1003 is not owned, so accepting sends CHALLENGE_SONG_NOT_OWNED with the challenge
		// as its body. If no notification comes, ?.Item2 is null and the assertion fails.
		Assert.Same(model.Challenges[1], Outcome(() => model.Challenges[1].Accept(), MultiplayerChallengeNotifications.CHALLENGE_SONG_NOT_OWNED)?.Item2);

		GamePlayModel game = Service<GamePlayModel>();
		model.Challenges[0].Accept();
		// Accepting the owned song's challenge prepares game play with the library song at the
		// challenge's difficulty.
		RunUntil(() => game.IsLoaded || game.IsError);
		Assert.Same(owned, game.Song);
		Assert.Equal((int)DifficultyLevel.Hard, game.Difficulty.DifficultyLevel);
		Assert.Same(model.Challenges[0].Challenge, challenges.SelectedChallenge);
	}

	/// <summary>
	/// Real-money purchases: the stub purchase service says billing is unsupported.
	/// </summary>
	[Fact]
	public void GoldNotePackTappedWithoutBillingIsRefusedAndTheBalanceStays()
	{
		AppController app = StartApp();
		RunUntil(() => app.CurrentPlace == MainMenuScreen.PLACE);
		app.GoToPlace(GoldNoteStoreScreen.PLACE);
		GoldNoteStoreModel store = Service<GoldNoteStoreModel>();
		RunUntil(() => store.IsLoaded || store.IsError);
		// One more frame lets the pack list build its cells after the store loads.
		PlayerLoop.Step();

		// The buy button is the background button of the first pack cell.
		UIButton buy = m_goldNoteStore.m_packListPresenter.View.GetComponentInChildren<GoldNotePackCellView>().CellViewBkg.Button;
		Tap(buy);
		Assert.False(store.IsBillingSupported);
		Assert.False(m_goldNoteStore.m_purchaseConfirmationAlertPresenter.IsOpen);
		Assert.True(m_goldNoteStore.m_purchaseFailedAlertPresenter.IsOpen);
		Assert.Equal(Str(GoldNotePurchaseFailedAlertPresenter.LS_MSG_NO_MARKET), m_goldNoteStore.m_purchaseFailedAlertPresenter.View.MessageLabel.Text);

		MyGoldNotesModel goldNotes = Service<MyGoldNotesModel>();
		// The balance is reloaded from the server so the assertion sees its value, not the one
		// cached before the tap.
		goldNotes.Reload();
		RunUntil(() => goldNotes.IsLoaded);
		Assert.Equal(0, goldNotes.Qty);
		Assert.Empty(PlayerLoop.Errors);
	}
}
