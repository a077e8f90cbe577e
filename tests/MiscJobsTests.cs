using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Handles, song results, credit boosts, ads, challenges and the gold note store, on the LL2
/// services and the game server stand-in.
/// </summary>
public class MiscJobsTests : IDisposable
{
	class Blocker : MBView
	{
	}

	private readonly GameServer m_server = new GameServer();
	private readonly string m_dataPath = Directory.CreateTempSubdirectory("misc-tests").FullName;
	private LL2SongResultsPresenter m_results;
	private HandleSelectionPresenter m_handles;
	private LL2GoldNoteStorePresenter m_goldNoteStore;

	/// <summary>
	/// The first scene's services and song library, kept across scenes, on a fresh data folder.
	/// </summary>
	public MiscJobsTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", m_dataPath);
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", m_server.Url);
		PlayerLoop.Reset();
		new GameObject("startup").AddComponent<LL2ServiceLoader>().LoadServices(true);
		GameObject library = new GameObject("song library");
		Object.DontDestroyOnLoad(library);
		library.AddComponent<FSSongLibraryModel>();
		library.AddComponent<SongLibraryModelServiceRegistration>();
	}

	public void Dispose()
	{
		m_server.Dispose();
		PlayerLoop.Reset();
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", null);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Directory.Delete(m_dataPath, true);
	}

	private static T Service<T>() where T : class
	{
		return ServiceLocator.Get.GetService<T>();
	}

	private static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			PlayerLoop.Step();
			Thread.Sleep(1);
		}
	}

	private static void Tap(UIButton button)
	{
		button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
	}

	private static Component Add(GameObject go, Type type)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
	}

	private static T Child<T>(Component parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A view as its scene holds it: for each placement field a placement (three for an array)
	/// whose prefab is a new control.
	/// </summary>
	private static V View<V>(GameObject screen) where V : Component
	{
		V view = screen.AddComponent<V>();
		foreach (FieldInfo f in typeof(V).GetFields())
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			Type control = null;
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PrefabGenericObjectPlacement<>))
				{
					control = t.GetGenericArguments()[0];
				}
			}
			if (control == null)
			{
				continue;
			}
			Array placements = Array.CreateInstance(type, f.FieldType.IsArray ? 3 : 1);
			for (int i = 0; i < placements.Length; i++)
			{
				Component placement = Add(new GameObject(f.Name), type);
				placement.transform.parent = screen.transform;
				type.GetField("m_prefab").SetValue(placement, Add(new GameObject("prefab"), control));
				placements.SetValue(placement, i);
			}
			f.SetValue(view, f.FieldType.IsArray ? placements : placements.GetValue(0));
		}
		return view;
	}

	/// <summary>
	/// An alert popup with its labels and buttons, hidden until opened.
	/// </summary>
	private static P Popup<P>() where P : Component
	{
		GameObject go = new GameObject(typeof(P).Name);
		MBModalAlertPopupView view = go.AddComponent<MBModalAlertPopupView>();
		view.m_headerLabel = Child<SpriteText>(view, "header");
		view.m_messageLabel = Child<SpriteText>(view, "message");
		view.m_confirmButton = Child<UIButton>(view, "confirm");
		view.m_cancelButton = Child<UIButton>(view, "cancel");
		go.SetActiveRecursively(false);
		return go.AddComponent<P>();
	}

	private static GameObject Panel(ScreenMenuManager menu, int index)
	{
		UIPanel panel = Child<UIPanel>(menu, "panel " + index);
		panel.index = index;
		return panel.gameObject;
	}

	/// <summary>
	/// The gold note pack list: its scroll list and the cell factory with the cell and background
	/// prefabs.
	/// </summary>
	private static GoldNoteStorePackListPresenter PackList()
	{
		GoldNotePackCellView cell = new GameObject("pack cell").AddComponent<GoldNotePackCellView>();
		cell.m_goldNotesQtyLabel = Child<SpriteText>(cell, "qty");
		cell.m_messageLabel = Child<SpriteText>(cell, "message");
		cell.m_priceLabel = Child<SpriteText>(cell, "price");
		cell.gameObject.AddComponent<GoldNotePackCellPresenter>();
		CellViewBkg bkg = new GameObject("cell bkg").AddComponent<CellViewBkg>();
		bkg.m_button = bkg.gameObject.AddComponent<ContainerClippingUIListButton>();
		GoldNoteStorePackListView list = new GameObject("pack list").AddComponent<GoldNoteStorePackListView>();
		list.m_scrollList = Child<UIScrollList>(list, "scroll list");
		list.m_cellFactory = Child<GoldNotePackCellFactory>(list, "cell factory");
		list.m_cellFactory.m_cellPrefab = cell;
		list.m_cellFactory.m_cellBkgPrefab = bkg;
		return list.gameObject.AddComponent<GoldNoteStorePackListPresenter>();
	}

	private static RegionRankButtonPresenter RankButton(GameObject screen)
	{
		RegionRankButtonView prefab = new GameObject("rank button").AddComponent<RegionRankButtonView>();
		prefab.m_button = Child<UIButton>(prefab, "button");
		prefab.m_regionNameLabel = Child<SpriteText>(prefab, "region");
		prefab.m_rankLabel = Child<SpriteText>(prefab, "rank");
		RegionRankButtonPresenter button = Child<RegionRankButtonPresenter>(screen.transform, "rank");
		button.m_viewPlacement = Child<RegionRankButtonPlacement>(button, "placement");
		button.m_viewPlacement.m_prefab = prefab;
		return button;
	}

	/// <summary>
	/// The song-management scene as LL2 holds it, with the main menu, song results, handle
	/// selection and gold note store panels.
	/// </summary>
	private void SongMgmtScene()
	{
		MBPlacePresenterRegistry registry = new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		ScreenMenuManager menu = new GameObject("menu").AddComponent<ScreenMenuManager>();
		menu.m_presenterRegistry = registry;

		GameObject mainMenu = Panel(menu, ScreenMenuManager.PANEL_MAIN_MENU);
		View<LL2MainMenuView>(mainMenu);
		mainMenu.AddComponent<LL2MainMenuPresenter>().m_multiplayerComingSoonPopup = Popup<MultiPlayerComingSoonAlertPresenter>();

		GameObject results = Panel(menu, ScreenMenuManager.PANEL_SONG_RESULTS);
		LL2SongResultsView view = View<LL2SongResultsView>(results);
		GameObject art = new GameObject("album art");
		art.AddComponent<MeshRenderer>();
		view.m_albumThumbnail = art.AddComponent<ClippableMeshView>();
		m_results = results.AddComponent<LL2SongResultsPresenter>();
		m_results.m_songThumbnailPresenter = art.AddComponent<SongThumbnailPresenter>();
		m_results.m_starsPresenter = results.AddComponent<SongStarsPresenter>();
		m_results.m_rankGlobalButtonPresenter = RankButton(results);
		m_results.m_rankCountryButtonPresenter = RankButton(results);
		m_results.m_rankUSStateOrNonUSCityButtonPresenter = RankButton(results);
		m_results.m_rankUSCityButtonPresenter = RankButton(results);
		m_results.m_multiplayerComingSoonPopup = Popup<MultiPlayerComingSoonAlertPresenter>();

		GameObject handles = Panel(menu, ScreenMenuManager.PANEL_HANDLE_SELECTION);
		View<HandleSelectionView>(handles);
		m_handles = handles.AddComponent<HandleSelectionPresenter>();
		m_handles.m_setHandleFailedAlertPresenter = Popup<SetHandleFailedAlertPresenter>();

		GameObject goldNotes = Panel(menu, ScreenMenuManager.PANEL_GOLD_NOTE_STORE);
		goldNotes.AddComponent<GoldNoteStoreServiceRegistration>();
		goldNotes.AddComponent<TWGoldNoteStoreModel>();
		StubGoldNotePackModel pack = Child<StubGoldNotePackModel>(goldNotes.transform, "pack");
		pack.m_goldNotesQty = 100;
		pack.m_packItemId = "gold_notes_100";
		View<LL2GoldNoteStoreView>(goldNotes);
		m_goldNoteStore = goldNotes.AddComponent<LL2GoldNoteStorePresenter>();
		m_goldNoteStore.m_packListPresenter = PackList();
		m_goldNoteStore.m_purchaseFailedAlertPresenter = Popup<GoldNotePurchaseFailedAlertPresenter>();
		m_goldNoteStore.m_purchaseConfirmationAlertPresenter = Popup<GoldNotePurchaseConfirmationAlertPresenter>();
		PlayerInfoView bar = new GameObject("player info").AddComponent<PlayerInfoView>();
		bar.m_titleLabel = Child<SpriteText>(bar, "title");
		bar.m_goldNotesLabel = Child<SpriteText>(bar, "gold notes");
		bar.m_silverStarsLabel = Child<SpriteText>(bar, "silver stars");
		m_goldNoteStore.m_playerInfoBar = bar.gameObject.AddComponent<LL2PlayerInfoPresenter>();
		m_goldNoteStore.m_playerInfoBar.m_internetDropAlert = Popup<TWSErrorAlertPopupPresenter>();

		GameObject alerts = new GameObject("alerts");
		alerts.AddComponent<Blocker>();
		alerts.AddComponent<ModalAlertPresenter>();
		GameObject app = new GameObject("song mgmt app");
		SongMgmtAppView appView = app.AddComponent<SongMgmtAppView>();
		appView.m_loadingCircle = Child<PackedSprite>(appView, "circle");
		appView.m_modalAlertView = alerts.GetComponent<Blocker>();
		app.AddComponent<SongMgmtAppModel>();
		app.AddComponent<LL2SongMgmtAppPresenter>();
	}

	/// <summary>
	/// Starts the app as the first scene does; scene 1 is the song-management scene.
	/// </summary>
	private AppController StartApp()
	{
		GameObject start = new GameObject("start");
		Object.DontDestroyOnLoad(start);
		LL2MainAppPresenter app = start.AddComponent<LL2MainAppPresenter>();
		start.AddComponent<LL2MainAppPresenterServiceRegistration>();
		PlayerLoop.LevelLoader = level =>
		{
			if ((int)level == 1)
			{
				SongMgmtScene();
			}
		};
		app.StartApp();
		return app;
	}

	/// <summary>
	/// The first song of the starter pack, bought and downloaded.
	/// </summary>
	private static LibrarySongModel BoughtSong()
	{
		StoreModel store = Service<StoreModel>();
		store.Load();
		RunUntil(() => store.IsLoaded || store.IsError);
		store.PurchasePack("3001");
		SongModel song = store.SongPacks[0].Songs[0];
		RunUntil(() => song.DownloadState == DownloadState.DOWNLOADED);
		return Service<SongLibraryModel>().GetSongById(song.Id);
	}

	/// <summary>
	/// A downloaded song made ready to play and its difficulty chosen, as song and difficulty
	/// selection do.
	/// </summary>
	private static GamePlayModel PreparedSong()
	{
		GamePlayModel game = Service<GamePlayModel>();
		game.PrepareToPlay(BoughtSong());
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
		ServiceLocator.Get.StartCoroutine(Service<SongResultsModel>().LoadCoroutine());
		NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_PREPARE_ADS);
		NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_COMPLETE);
	}

	private static void SetHandle(string handle)
	{
		bool done = false;
		Service<HandleSelectionModel>().SetHandle(handle, new ServiceAsyncResponseHandler<SetHandleRequest>(r => done = true, r => done = true));
		RunUntil(() => done);
	}

	private static string RankLabel(RegionRankButtonPresenter button)
	{
		return button.gameObject.active ? button.View.RankLabel.Text : null;
	}

	[Fact]
	public void PlayerWithATemporaryHandleChoosesAFreeOneOnTheHandleScreenThenGetsRanked()
	{
		PreparedSong();
		Service<GamePlayModel>().Score.Points = 8000;
		AppController app = StartApp();
		app.GoToPlace(SongResultsScreen.PLACE);
		HandleSelectionModel suggestions = Service<HandleSelectionModel>();
		RunUntil(() => app.CurrentPlace == HandleSelectionScreen.PLACE && suggestions.IsLoaded);

		Assert.True(Service<HandleModel>().IsHandleTemp);
		HandleSelectionView view = m_handles.View;
		Assert.Equal(SystemInfo.deviceName + "1", suggestions.SuggestedHandles[0]);
		Assert.Equal(suggestions.SuggestedHandles, view.SuggestedHandleButtons.Select(b => b.Text));

		view.CustomHandleTextField.Text = "Ana";
		RunUntil(() => view.CheckingLabel.Text == LStr.Get("SHNameNotAvailable"));
		Assert.Equal(LStr.Get("SHNameNotAvailable"), view.CheckingLabel.Text);
		Assert.False(view.SaveButton.controlIsEnabled);
		view.CustomHandleTextField.Text = "Dana";
		RunUntil(() => view.SaveButton.controlIsEnabled);
		Assert.Equal(LStr.Get("SHNameAvailable"), view.CheckingLabel.Text);

		Tap(view.SaveButton);
		RunUntil(() => app.CurrentPlace == SongResultsScreen.PLACE && Service<SongResultsModel>().IsLoaded);
		Assert.Equal("Dana", Service<HandleModel>().Handle);
		Assert.True(Service<HandleModel>().HasHandle);
		Assert.Equal("2", RankLabel(m_results.m_rankGlobalButtonPresenter));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void AfterASongTheResultsWaitForTheInterstitialThenShowTheScoreAndItsRanks()
	{
		SetHandle("Dana");
		PreparedSong();
		AppController app = StartApp();
		float songEnd = Time.time;
		EndSong(8000, 3);

		PlayerLoop.Run(150);
		Assert.Same(MainMenuScreen.PLACE, app.CurrentPlace);
		RunUntil(() => app.CurrentPlace == SongResultsScreen.PLACE);
		Assert.InRange(Time.time - songEnd, 9f, 10f);
		LL2SongResultsView view = (LL2SongResultsView)m_results.View;
		Assert.Equal(TWUtils.ReplaceFirst(LStr.Get("ReportScoreFormat"), "%@", "8000"), view.ScoreLabel.Text);
		Assert.Equal(LStr.Get("ReportNewPersonalBestTitle"), view.NewHighScoreLabel.Text);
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

		bool bought = false;
		NotificationTypeListener listener = n => bought = true;
		NotificationBus.Get.RegisterListener(LLNotifications.PURCHASE_CREDIT_BOOST_SUCCESS, listener);
		boost.PurcahseCreditBoost();
		RunUntil(() => bought);
		NotificationBus.Get.RemoveListener(LLNotifications.PURCHASE_CREDIT_BOOST_SUCCESS, listener);
		Assert.Equal(1, boost.CreditBoost);
		Assert.Equal(GameServer.StartGoldNotes - GameServer.CreditBoostPrice, Service<MyGoldNotesModel>().Qty);

		// The model of the next start has them before the server answers.
		CreditBoostModel next = new GameObject("next start").AddComponent<TWCreditBoostModel>();
		Assert.Equal(1, next.CreditBoost);
		Assert.Equal(GameServer.MaxCreditBoosts, next.CreditBoostMax);
	}

	/// <summary>
	/// Each banner cell bound moves the rotation on, which starts at the second ad of the reply (a
	/// ticker with no image); the first is a banner image.
	/// </summary>
	[Fact]
	public void BannerCellsTakeTheAdsInTurnAndShowTheBannersImage()
	{
		StartApp();
		// The app asks for the ads as it starts loading the store, which takes more replies.
		RunUntil(() => Service<StoreModel>().IsLoaded);
		AdManagerModel ads = Service<AdManagerModel>();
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
			shown[i] = ads.GetBannerAd().IdNum;
		}
		RunUntil(() => cells[1].View.AdContent.renderer.material.mainTexture != null);

		Assert.Equal(new[] { 2, 1 }, shown);
		Assert.Equal(1, ((Texture2D)cells[1].View.AdContent.renderer.material.mainTexture).width);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void ChallengesAreJoinedWithTheirStoreSongsAndPlayedOnlyFromTheLibrary()
	{
		LibrarySongModel owned = BoughtSong();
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
		Assert.Equal(new[] { "1001", "1003" }, model.Challenges.Select(c => c.Song.Id));

		object notOwned = null;
		NotificationTypeListener listener = n => notOwned = n.Body;
		NotificationBus.Get.RegisterListener(MultiplayerChallengeNotifications.CHALLENGE_SONG_NOT_OWNED, listener);
		model.Challenges[1].Accept();
		NotificationBus.Get.RemoveListener(MultiplayerChallengeNotifications.CHALLENGE_SONG_NOT_OWNED, listener);
		Assert.Same(model.Challenges[1], notOwned);

		GamePlayModel game = Service<GamePlayModel>();
		model.Challenges[0].Accept();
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
		PlayerLoop.Step();

		UIButton buy = m_goldNoteStore.m_packListPresenter.View.GetComponentInChildren<GoldNotePackCellView>().CellViewBkg.Button;
		Tap(buy);
		Assert.False(store.IsBillingSupported);
		Assert.False(m_goldNoteStore.m_purchaseConfirmationAlertPresenter.IsOpen);
		Assert.True(m_goldNoteStore.m_purchaseFailedAlertPresenter.IsOpen);
		Assert.Equal(LStr.Get(GoldNotePurchaseFailedAlertPresenter.LS_MSG_NO_MARKET), m_goldNoteStore.m_purchaseFailedAlertPresenter.View.MessageLabel.Text);

		MyGoldNotesModel goldNotes = Service<MyGoldNotesModel>();
		goldNotes.Reload();
		RunUntil(() => goldNotes.IsLoaded);
		Assert.Equal(GameServer.StartGoldNotes, goldNotes.Qty);
		Assert.Empty(PlayerLoop.Errors);
	}
}
