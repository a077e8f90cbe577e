/*
 * xUnit tests that build each menu screen from bare views and presenters, navigate to its place
 * and check its labels, popups, saved settings and where its buttons lead, running on either the
 * LL2 or the DL service loader. Each test starts services, sets up a scene either directly or
 * through a scene-load callback, then drives it with taps, back-button notifications and stepped
 * frames. Every test inspects the shared AppController's current place and ends by asserting that
 * the player loop logged no errors. Small helpers capture console output, tap a list of buttons
 * and return after each, and wire up the location, transfer and tutorial screens whose presenters
 * are generic or keep private fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The menu screens (main menu, career, options, about and credits, location, account transfer,
/// intro, tutorial, asset download, challenges) on the game's services and the game server stand-in.
/// </summary>
public class MenuScreensTests : SceneKit
{
	/// <summary>
	/// What the plug-in stand-ins log while the action runs.
	/// </summary>
	static string Logged(Action action)
	{
		// The action's console output is gathered in a StringWriter; the finally block puts the
		// original writer back even when the action throws, so a failing assertion inside does not
		// leave later output captured.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// Taps each button in turn, giving the place each tap went to, and returns to the screen by the
	/// back button.
	/// </summary>
	static Place[] PlacesOf(params Func<UIButton>[] buttons)
	{
		AppController app = Service<AppController>();
		Place[] places = new Place[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			// The place before the tap is recorded so that back is dispatched only when the tap
			// actually moved away. A button that leaves the screen where it is (as the career
			// avatar buttons do before an AvatarModel exists) is then followed by the next tap
			// from the same screen.
			Place screen = app.CurrentPlace;
			// Buttons come as delegates, so each one is fetched only when its turn comes, after
			// the previous round trip has returned to the screen.
			Tap(buttons[i]());
			places[i] = app.CurrentPlace;
			if (places[i] != screen)
			{
				NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
			}
		}
		return places;
	}

	/// <summary>
	/// The location screen P with its current-location label, GPS and guess buttons, and the recent
	/// locations screen.
	/// </summary>
	static P LocationScreens<P>() where P : Component
	{
		P location = Screen<LocationView, P>(ScreenMenuManager.PANEL_LOCATION);
		LocationView view = location.GetComponent<LocationView>();
		FindLocationFailedAlertPresenter failed = Popup<FindLocationFailedAlertPresenter, MBModalAlertPopupView>();
		// P is only constrained to Component, so the alert field is found by name through
		// reflection; P must have a public instance field called
		// m_findLocationFailedAlertPresenter.
		typeof(P).GetField("m_findLocationFailedAlertPresenter").SetValue(location, failed);
		view.m_currentLocationView.gameObject.AddComponent<CurrentLocationPresenter>();
		// The screen, the GPS button and the guess button all get the same failure popup, so any
		// failed lookup opens that single popup.
		view.m_gpsFindLocationButtonView.gameObject.AddComponent<GPSFindLocationButtonPresenter>().m_findLocationFailedAlertPresenter = failed;
		view.m_guessLocationButtonView.gameObject.AddComponent<GuessLocationButtonPresenter>().m_findLocationFailedAlertPresenter = failed;
		RecentLocationsPresenter recents = Screen<RecentLocationsView, RecentLocationsPresenter>(ScreenMenuManager.PANEL_RECENT_LOCATIONS);
		recents.m_listPresenter = List<RecentLocationsListView, RecentLocationsListPresenter, RecentLocationCellPresenter>(recents)
			.GetComponent<RecentLocationsListPresenter>();
		return location;
	}

	/// <summary>
	/// Sets the name that the stub model reports on its next lookup; the current-location label
	/// then reads "city, country", for example "Lyon, France".
	/// </summary>
	static void Found(AbstractStubLocationModel model, string city, string country)
	{
		model.m_cityName = city;
		model.m_countryName = country;
	}

	/// <summary>
	/// The account transfer screen P and its import screen I, with their alerts.
	/// </summary>
	static (P, I) TransferScreens<P, I>() where P : Component where I : Component
	{
		// Both screen types are generic, so every alert is assigned by field name through
		// reflection, and each type must declare those public fields. Callers take Item1 for
		// export or Item2 for import.
		P export = Screen<TransAccountView, P>(ScreenMenuManager.PANEL_TRANSFER_ACCOUNT);
		typeof(P).GetField("m_exportConfirmAlertPresenter").SetValue(export, Popup<ExportConfirmAlertPresenter, MBModalAlertPopupView>());
		typeof(P).GetField("m_exportFailedAlertPresenter").SetValue(export, Popup<ExportFailedAlertPresenter, MBModalAlertPopupView>());
		typeof(P).GetField("m_exportSuccessAlertPresenter").SetValue(export, Popup<ExportSuccessAlertPresenter, MBModalAlertPopupView>());
		I import = Screen<TransAccountImportView, I>(ScreenMenuManager.PANEL_TRANSFER_ACCOUNT_IMPORT);
		typeof(I).GetField("m_importFailedAlertPresenter").SetValue(import, Popup<ImportFailedAlertPresenter, MBModalAlertPopupView>());
		typeof(I).GetField("m_importSuccessAlertPresenter").SetValue(import, Popup<ImportSuccessAlertPresenter, MBModalAlertPopupView>());
		return (export, import);
	}

	/// <summary>
	/// Goes to the place from the main menu of the song-management scene, which the engine loads with
	/// the screens that screens adds.
	/// </summary>
	static void FromMainMenu<M>(Place place, Action screens) where M : MainAppPresenter
	{
		// The callback runs when the engine loads the song-management scene: it builds the
		// caller's screens and then sets up the main menu place.
		LoadsSongMgmtScene<M>(() =>
		{
			screens();
			AwayTo(MainMenuScreen.PLACE);
		});
		// Going to the main menu starts the scene load, and one step lets it finish, so the later
		// Go to place starts from the main menu inside the loaded scene.
		Go(MainMenuScreen.PLACE);
		PlayerLoop.Step();
		Go(place);
	}

	/// <summary>
	/// The store loaded, and with it the song library; with songs, the two of the starter pack bought
	/// and downloaded.
	/// </summary>
	static void OpenStore(bool songs)
	{
		// Loading the store also loads the song library, which the DL export test relies on.
		StoreModel store = LoadedStore();
		if (songs)
		{
			// One hundred gold notes pay for pack "3001"; the wait ends once both of its songs are
			// playable, and the credits test then lists "Morning Lights" and "Second Verse".
			GoldNotes(100);
			store.PurchasePack("3001");
			RunUntil(() => Service<SongLibraryModel>().PlayableSongs.Count == 2);
		}
	}

	[Fact]
	public void LL2MainMenuAsksForAReviewSaysMultiplayerIsComingSoonAndOpensPlayCareerAndOptions()
	{
		StartServices<LL2ServiceLoader>();
		LL2MainMenuPresenter menu = null;
		LoadsSongMgmtScene<LL2MainAppPresenter>(() =>
		{
			menu = Screen<LL2MainMenuView, LL2MainMenuPresenter>(ScreenMenuManager.PANEL_MAIN_MENU);
			menu.m_multiplayerComingSoonPopup = Popup<MultiPlayerComingSoonAlertPresenter, MBModalAlertPopupView>();
			AwayTo(SongSelectionScreen.PLACE, CareerScreen.PLACE, OptionsScreen.PLACE);
		});
		string log = Logged(() => { Go(MainMenuScreen.PLACE); PlayerLoop.Step(); });

		Assert.Contains("askForReview ", log);
		LL2MainMenuView view = menu.View;
		Tap(view.MultiplayerButton);
		MultiPlayerComingSoonAlertPresenter popup = menu.m_multiplayerComingSoonPopup;
		Assert.True(popup.IsOpen);
		Assert.Equal(Str("MPCComingSoon"), popup.View.HeaderLabel.Text);
		Assert.Equal(new Place[] { SongSelectionScreen.PLACE, CareerScreen.PLACE, OptionsScreen.PLACE },
			PlacesOf(() => view.SinglePlayerButton, () => view.CareerButton, () => view.OptionsButton));
		// The coming-soon popup opened above is no longer open once the three round trips have
		// run.
		Assert.False(popup.IsOpen);
		Assert.Same(MainMenuScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void DLMainMenuOpensPlaySongsClothesAndOptionsOrQuitsWithMoreGamesHidden()
	{
		StartServices<DLServiceLoader>();
		DLMainMenuPresenter menu = null;
		LoadsSongMgmtScene<DLMainAppPresenter>(() =>
		{
			menu = Screen<DLMainMenuView, DLMainMenuPresenter>(ScreenMenuManager.PANEL_MAIN_MENU);
			// More Games is put at (0, -2, 1) and Exit at (3, 0, 1); the assertion below expects
			// Exit at (3, -2, 1), which keeps its own x and z and takes the hidden More Games
			// button's y.
			menu.View.m_moreGamesButton.transform.position = new Vector3(0, -2, 1);
			menu.View.m_exitButton.transform.position = new Vector3(3, 0, 1);
			AwayTo(SongSelectionScreen.PLACE, StoreScreen.PLACE, ItemStoreScreen.PLACE, OptionsScreen.PLACE);
		});
		Go(MainMenuScreen.PLACE);
		PlayerLoop.Step();
		DLMainMenuView view = menu.View;
		Assert.Equal("Play Now", view.QuickPlayButton.Text);
		Assert.True(view.MoreGamesButton.IsHidden());
		Assert.Equal(new Vector3(3, -2, 1), view.ExitButton.transform.position);
		Assert.Equal(new Place[] { SongSelectionScreen.PLACE, StoreScreen.PLACE, ItemStoreScreen.PLACE, OptionsScreen.PLACE },
			PlacesOf(() => view.QuickPlayButton, () => view.SongsButton, () => view.ClothesButton, () => view.OptionsButton));
		Tap(view.ExitButton);
		// Tapping Exit only raises the player loop's quit flag, which the test reads.
		Assert.True(PlayerLoop.QuitRequested);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void CareerOpensPlayTheStoresAndHighScoresAndTheAvatarScreensOnlyOnceAnAvatarIsThere()
	{
		StartServices<LL2ServiceLoader>();
		CareerPresenter career = null;
		LoadsSongMgmtScene<LL2MainAppPresenter>(() =>
		{
			career = Screen<CareerView, CareerPresenter>(ScreenMenuManager.PANEL_CAREER);
			career.m_playerInfoBar = PlayerInfoBar();
			AwayTo(SongSelectionScreen.PLACE, StoreScreen.PLACE, LeaderBoardSongSelectionScreen.PLACE, ItemStoreScreen.PLACE, AvatarCustomizationScreen.PLACE);
		});
		Go(CareerScreen.PLACE);
		PlayerLoop.Step();
		CareerView view = career.View;

		Assert.Equal(Str("CRTitle"), career.m_playerInfoBar.View.TitleLabel.Text);
		// Dressing Room and Avatar leave the screen at Career while there is no avatar, so
		// PlacesOf records Career and sends no back for them.
		Assert.Equal(new Place[] { SongSelectionScreen.PLACE, StoreScreen.PLACE, LeaderBoardSongSelectionScreen.PLACE, CareerScreen.PLACE, CareerScreen.PLACE },
			PlacesOf(() => view.SinglePlayerButton, () => view.StoreButton, () => view.HighScoresButton, () => view.DressingRoomButton, () => view.AvatarButton));
		// The store button left the store on its PAID subview.
		Assert.Equal(StoreSubViewType.PAID, Service<StoreModel>().ActiveSubview);
		// Once an AvatarModel exists in the scene, the same two buttons reach the item store and
		// avatar customisation.
		new GameObject("avatar").AddComponent<AvatarModel>();
		Assert.Equal(new Place[] { ItemStoreScreen.PLACE, AvatarCustomizationScreen.PLACE }, PlacesOf(() => view.DressingRoomButton, () => view.AvatarButton));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void LL2OptionsOpenLocationLibraryAboutTransferAndHowToPlay()
	{
		StartServices<LL2ServiceLoader>();
		LL2OptionsPresenter options = null;
		LoadsSongMgmtScene<LL2MainAppPresenter>(() =>
		{
			options = Screen<LL2OptionsView, LL2OptionsPresenter>(ScreenMenuManager.PANEL_OPTIONS);
			options.m_playerInfoBar = PlayerInfoBar();
			AwayTo(LocationScreen.PLACE, StoreScreen.PLACE, AboutScreen.PLACE, TransAccountScreen.PLACE, TutorialScreen.PLACE);
		});
		Go(OptionsScreen.PLACE);
		PlayerLoop.Step();
		LL2OptionsView view = options.View;

		Assert.Equal(Str("OMTitle"), options.m_playerInfoBar.View.TitleLabel.Text);
		Assert.Equal(new Place[] { LocationScreen.PLACE, StoreScreen.PLACE, AboutScreen.PLACE, TransAccountScreen.PLACE, TutorialScreen.PLACE },
			PlacesOf(() => view.ProfileButton, () => view.LibraryButton, () => view.AboutButton, () => view.TransAccountButton, () => view.HowToPlayButton));
		// The library button opens the store on its LIBRARY subview, not a separate place.
		Assert.Equal(StoreSubViewType.LIBRARY, Service<StoreModel>().ActiveSubview);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void DLOptionsOpenAvatarHighScoresLocationTransferAndAbout()
	{
		StartServices<DLServiceLoader>();
		// The scene and screen are built directly rather than through a scene-load callback, so no
		// step is needed before Go.
		SongMgmtScene<DLMainAppPresenter>();
		DLOptionsPresenter options = Screen<DLOptionsView, DLOptionsPresenter>(ScreenMenuManager.PANEL_OPTIONS);
		AwayTo(AvatarCustomizationScreen.PLACE, LeaderBoardSongSelectionScreen.PLACE, LocationScreen.PLACE, TransAccountScreen.PLACE, AboutScreen.PLACE);
		Go(OptionsScreen.PLACE);
		DLOptionsView view = options.View;

		Assert.Equal(Str("OMTitle"), view.HeaderLabel.Text);
		Assert.Equal(new Place[] { AvatarCustomizationScreen.PLACE, LeaderBoardSongSelectionScreen.PLACE, LocationScreen.PLACE, TransAccountScreen.PLACE, AboutScreen.PLACE },
			PlacesOf(() => view.AvatarButton, () => view.HighScoresButton, () => view.SetLocationButton, () => view.TransferAccountButton, () => view.AboutButton));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void AboutShowsTheVersionMailsSupportWithTheHandleAndOpensTheCreditsAndTheFreePlayer()
	{
		StartServices<LL2ServiceLoader>();
		SetHandle("Dana");
		SongMgmtScene<LL2MainAppPresenter>();
		LL2AboutPresenter about = Screen<AboutView, LL2AboutPresenter>(ScreenMenuManager.PANEL_ABOUT);
		about.m_playerInfoBar = PlayerInfoBar();
		LL2GameCreditsPresenter credits = Screen<GameCreditsView, LL2GameCreditsPresenter>(ScreenMenuManager.PANEL_GAME_CREDITS);
		credits.m_playerInfoBar = PlayerInfoBar();
		LL2FreeMusicPlayerPresenter player = Screen<FreeMusicPlayerView, LL2FreeMusicPlayerPresenter>(ScreenMenuManager.PANEL_FREE_MUSIC_PLAYER);
		player.m_playerInfoBar = PlayerInfoBar();
		player.m_screenModel = View<ScreenModel>();
		AwayTo(SongCreditsSelectionScreen.PLACE);
		Go(AboutScreen.PLACE);
		AboutView view = about.View;
		RunUntil(() => Service<HandleModel>().IsLoaded);

		// The label ends in " (1)", and the same full string appears as the Revision line of the
		// support mail.
		string version = "Version " + Service<VersionService>().GetVersionName() + " (1)";
		Assert.Equal(version, view.VersionLabel.Text);
		string mail = Logged(() => Tap(view.ContactUsButton));
		Assert.Contains(" - " + Service<ProductInfoService>().GetProductName() + " body=", mail);
		Assert.Contains("Username: Dana", mail);
		Assert.Contains("Revision: " + version, mail);

		Tap(view.GameCreditsButton);
		Assert.Equal(Str("CSGameCredits"), credits.View.CreditsLabel.Text);
		Transform scroll = credits.View.ScrollTextAnimation.transform;
		// The credits text is checked for scrolling: its y grows over two frames and stays put
		// over two more once back has left the screen.
		float y = scroll.localPosition.y;
		Frames(2);
		Assert.True(scroll.localPosition.y > y);
		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		y = scroll.localPosition.y;
		Frames(2);
		Assert.Equal(y, scroll.localPosition.y);

		Tap(view.FreeMusicPlayerButton);
		Assert.Equal(Str("TWMDescLabel"), player.View.MessageLabel.Text);
		Assert.Contains("OpenURL https://market.android.com/", Logged(() => Tap(player.View.DownloadButtonAndroid)));
		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		Tap(view.SongCreditsButton);
		Assert.Same(SongCreditsSelectionScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void DLAboutShowsTheVersionMailsSupportWithTheHandleAndOpensTheCreditsAndTheFreePlayer()
	{
		StartServices<DLServiceLoader>();
		SetHandle("Dana");
		SongMgmtScene<DLMainAppPresenter>();
		DLAboutPresenter about = Screen<AboutView, DLAboutPresenter>(ScreenMenuManager.PANEL_ABOUT);
		about.m_playerInfoBar = Part<DLPlayerInfoPresenter, PlayerInfoView>();
		GameCreditsPresenter credits = Screen<GameCreditsView, GameCreditsPresenter>(ScreenMenuManager.PANEL_GAME_CREDITS);
		FreeMusicPlayerPresenter player = Screen<FreeMusicPlayerView, FreeMusicPlayerPresenter>(ScreenMenuManager.PANEL_FREE_MUSIC_PLAYER);
		player.m_screenModel = View<ScreenModel>();
		AwayTo(SongCreditsSelectionScreen.PLACE);
		Go(AboutScreen.PLACE);
		AboutView view = about.View;
		RunUntil(() => Service<HandleModel>().IsLoaded);

		string version = "Version " + Service<VersionService>().GetVersionName() + " (1)";
		Assert.Equal(version, view.VersionLabel.Text);
		string mail = Logged(() => Tap(view.ContactUsButton));
		Assert.Contains("Username: Dana", mail);
		Assert.Contains("Revision: " + version, mail);
		Tap(view.GameCreditsButton);
		Assert.Equal(new[] { Str("CSGameCreditsTitle"), Str("CSGameCredits") }, new[] { credits.View.HeaderLabel.Text, credits.View.CreditsLabel.Text });
		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		Tap(view.FreeMusicPlayerButton);
		Assert.Equal(Str("TWMDescLabel"), player.View.MessageLabel.Text);
		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		Tap(view.SongCreditsButton);
		Assert.Same(SongCreditsSelectionScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void SongCreditsListThePlayableSongsByTitleAndShowTheCreditsOfTheOneTapped()
	{
		StartServices<LL2ServiceLoader>();
		OpenStore(true);
		SongMgmtScene<LL2MainAppPresenter>();
		LL2SongCreditsSelectionPresenter selection = Screen<SongCreditsSelectionView, LL2SongCreditsSelectionPresenter>(ScreenMenuManager.PANEL_SONG_CREDITS_SELECTION);
		selection.m_playerInfoBar = PlayerInfoBar();
		Cells<SongCreditsSelectionListPresenter, SongCreditsSelectionCellPresenter>(selection.View.ListView);
		LL2SongCreditsPresenter credits = Screen<SongCreditsView, LL2SongCreditsPresenter>(ScreenMenuManager.PANEL_SONG_CREDITS);
		credits.m_playerInfoBar = PlayerInfoBar();
		credits.m_screenModel = View<ScreenModel>();
		Go(SongCreditsSelectionScreen.PLACE);
		SongCreditsSelectionCellView[] cells = selection.View.ListView.ScrollList.GetComponentsInChildren<SongCreditsSelectionCellView>();

		// The two songs bought with the starter pack are listed in title order.
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, cells.Select(c => c.TitleLabel.Text));
		Tap(cells[1].Button);
		Assert.Same(SongCreditsScreen.PLACE, Service<AppController>().CurrentPlace);
		// The credits label joins the artist and title with " - ", then adds the song's credits on
		// a new line.
		Assert.Equal("The Placeholders - Second Verse\nPlaceholder credits", credits.View.CreditsLabel.Text);
		Assert.Equal(Str("SCSongCredits"), credits.m_playerInfoBar.View.TitleLabel.Text);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void BackButtonReturnsThroughThePlaceHistory()
	{
		StartServices<DLServiceLoader>(false);
		SongMgmtScene<DLMainAppPresenter>();
		AwayTo(OptionsScreen.PLACE, LocationScreen.PLACE, AboutScreen.PLACE);
		Go(OptionsScreen.PLACE);
		Go(LocationScreen.PLACE);
		Go(AboutScreen.PLACE);
		AppController app = Service<AppController>();

		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		Assert.Same(LocationScreen.PLACE, app.CurrentPlace);
		NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
		Assert.Same(OptionsScreen.PLACE, app.CurrentPlace);
		// Options, Location and About were entered in turn; after the two backs nothing is left in
		// the place history.
		Assert.Empty(Service<PlaceHistoryModel>().History);
	}

	[Fact]
	public void LocationIsFoundByGPSOrGuessForgottenPickedAgainFromTheRecentOnesAndKeptForTheNextStart()
	{
		StartServices<LL2ServiceLoader>();
		SongMgmtScene<LL2MainAppPresenter>();
		LL2LocationPresenter location = LocationScreens<LL2LocationPresenter>();
		location.m_playerInfoBar = PlayerInfoBar();
		Go(LocationScreen.PLACE);
		LocationView view = location.View;
		SpriteText current = view.CurrentLocationView.CurrentLocationLabel;
		UIButton gps = view.GPSFindLocationButtonView.GPSButton;
		Assert.Equal(Str("LocationMNoCurrentLocation"), current.Text);

		// The GPS and guessed location services are stubs in this setup, so the casts let the test
		// choose the city each one finds.
		Found((AbstractStubLocationModel)Service<GPSLocationModel>(), "Lyon", "France");
		Tap(gps);
		// While the lookup runs, the GPS button shows its "on" text, and it changes back to "off"
		// once the label is filled.
		Assert.Equal(Str("LocationMBtnGPSOn"), gps.Text);
		RunUntil(() => current.Text == "Lyon, France");
		Assert.Equal(Str("LocationMBtnGPSOff"), gps.Text);
		Found((AbstractStubLocationModel)Service<GuessedLocationModel>(), "Paris", "France");
		Tap(view.GuessLocationButtonView.GetLocationButton);
		RunUntil(() => current.Text == "Paris, France");
		// Forgetting clears only the current location; both found places remain in the recent
		// locations list checked below.
		Tap(view.ForgetButton);
		Assert.Equal(Str("LocationMNoCurrentLocation"), current.Text);

		Tap(view.RecentsButton);
		UIScrollList list = ((RecentLocationsListPresenter)Object.FindObjectOfType(typeof(RecentLocationsListPresenter))).View.ScrollList;
		RunUntil(() => list.Count == 2);
		RecentLocationCellView[] cells = list.GetComponentsInChildren<RecentLocationCellView>();
		// Recent locations are listed newest first: Paris, found last, comes before Lyon.
		Assert.Equal(new[] { "Paris, France", "Lyon, France" }, cells.Select(c => c.LocationLabel.Text));
		// Picking Lyon from the list returns to the location screen with Lyon as the current
		// location.
		Tap(cells[1].CellViewBkg.Button);
		Assert.Same(LocationScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Equal("Lyon, France", location.View.CurrentLocationView.CurrentLocationLabel.Text);

		Tap(view.RecentsButton);
		PlayerLoop.Step();
		// Picking Lyon moved it to the top of the recents list.
		Assert.Equal(new[] { "Lyon, France", "Paris, France" }, list.GetComponentsInChildren<RecentLocationCellView>().Select(c => c.LocationLabel.Text));
		Assert.Empty(PlayerLoop.Errors);

		// The location is kept for the next start.
		PlayerLoop.Reset();
		// After the reset the location is read back from storage, and the value kept is Lyon, the
		// last one picked.
		StartServices<LL2ServiceLoader>();
		CurrentLocationModel restored = Service<CurrentLocationModel>();
		restored.Load();
		RunUntil(() => restored.IsLoaded);
		Assert.Equal("Lyon, France", restored.LocationInfo.ToDefaultDisplayString());
	}

	[Fact]
	public void DLLocationIsGuessedAndForgotten()
	{
		StartServices<DLServiceLoader>();
		SongMgmtScene<DLMainAppPresenter>();
		LocationView view = LocationScreens<LocationPresenter>().View;
		Go(LocationScreen.PLACE);
		SpriteText current = view.CurrentLocationView.CurrentLocationLabel;

		Found((AbstractStubLocationModel)Service<GuessedLocationModel>(), "Paris", "France");
		Tap(view.GuessLocationButtonView.GetLocationButton);
		// The guess button shows its "guessing" text while the lookup runs.
		Assert.Equal(Str("LocationMGuessing"), view.GuessLocationButtonView.GetLocationButton.Text);
		RunUntil(() => current.Text == "Paris, France");
		Tap(view.ForgetButton);
		Assert.Equal(Str("LocationMNoCurrentLocation"), current.Text);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void LL2ExportShowsTheCodeAfterWipingTheSongsAndSettingsThenGoesToTheMainMenu()
	{
		StartServices<LL2ServiceLoader>();
		OpenStore(true);
		// The tutorial-seen flag is set to 1 first, so the 0 read after the export shows that the
		// export cleared it.
		PlayerPrefs.SetInt(LL2TutorialPresenter.PREF_SEEN_TUTORIAL, 1);
		LL2TransAccountPresenter screen = null;
		FromMainMenu<LL2MainAppPresenter>(TransAccountScreen.PLACE, () =>
		{
			screen = TransferScreens<LL2TransAccountPresenter, LL2TransAccountImportPresenter>().Item1;
			screen.m_playerInfoBar = PlayerInfoBar();
		});

		Tap(screen.View.ExportButton);
		Tap(screen.m_exportConfirmAlertPresenter.View.ConfirmButton);
		ExportSuccessAlertPresenter exported = screen.m_exportSuccessAlertPresenter;
		RunUntil(() => exported.IsOpen);
		// The code is at least four uppercase letters or digits; the songs bought earlier are gone
		// after the export.
		Assert.Matches("^[0-9A-Z]{4,}$", exported.View.HeaderLabel.Text);
		Assert.Empty(Service<SongLibraryModel>().PlayableSongs);
		Assert.Equal(0, PlayerPrefs.GetInt(LL2TutorialPresenter.PREF_SEEN_TUTORIAL));
		Tap(exported.View.CancelButton);
		Assert.Same(MainMenuScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void LL2ImportSendsTheCodeTypedInTellsAnUnknownCodeAndOnSuccessMovesTheAccountHereAndGoesToTheMainMenu()
	{
		StartServices<LL2ServiceLoader>();
		SetHandle("Dana");
		// The export is run straight on the model, and the code is taken from Outcome's second
		// item for the export success notification.
		string code = (string)Outcome(() => Service<TransferAccountModel>().ExportAccount(), LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS)?.Item2;
		// The data path variable is changed before the restart, so the second start uses a
		// different data folder named "new device" and the saved code can be imported there.
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Application.persistentDataPath, "new device"));
		PlayerLoop.Reset();
		StartServices<LL2ServiceLoader>();
		LL2TransAccountImportPresenter screen = null;
		FromMainMenu<LL2MainAppPresenter>(TransAccountImportScreen.PLACE, () =>
		{
			// An avatar closet with one preloaded item pack is built and registered inside the
			// scene callback, together with the import screen.
			GameObject item = new GameObject("preloaded top");
			PreloadedAvatarItemPack top = item.AddComponent<PreloadedAvatarItemPack>();
			top.itemPrefab = item.AddComponent<AvatarItem>();
			GameObject closet = new GameObject("closet");
			closet.AddComponent<LL2AvatarClosetModel>().preloadedItemPacks = new[] { top };
			closet.AddComponent<AvatarClosetServiceRegistration>();
			screen = TransferScreens<LL2TransAccountPresenter, LL2TransAccountImportPresenter>().Item2;
			screen.m_playerInfoBar = PlayerInfoBar();
		});
		TransAccountImportView view = screen.View;

		// Continue with an empty field opens the invalid-code alert.
		Tap(view.ContinueButton);
		ImportFailedAlertPresenter failed = screen.m_importFailedAlertPresenter;
		RunUntil(() => failed.IsOpen);
		Assert.Equal(Str("TAIInvalidCodeAlertTitle"), failed.View.HeaderLabel.Text);
		Tap(failed.View.CancelButton);
		// Tapping the field leaves it empty before the saved code is typed in.
		Tap(view.TextField);
		Assert.Equal("", view.TextField.Text);
		view.TextField.Text = code;
		Tap(view.ContinueButton);
		RunUntil(() => screen.m_importSuccessAlertPresenter.IsOpen);
		Tap(screen.m_importSuccessAlertPresenter.View.CancelButton);
		Assert.Same(MainMenuScreen.PLACE, Service<AppController>().CurrentPlace);
		HandleModel handle = Service<HandleModel>();
		// The handle is reloaded from storage after the import, and it reads "Dana", the handle
		// set before the export.
		handle.Reload();
		RunUntil(() => handle.IsLoaded);
		Assert.Equal("Dana", handle.Handle);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void DLExportShowsTheCodeWhichThisDeviceCannotImport()
	{
		StartServices<DLServiceLoader>();
		// The export wipes the song library, which must have been loaded (by the store) by then.
		OpenStore(false);
		SongMgmtScene<DLMainAppPresenter>();
		(DLTransAccountPresenter screen, DLTransAccountImportPresenter import) = TransferScreens<DLTransAccountPresenter, DLTransAccountImportPresenter>();
		Go(TransAccountScreen.PLACE);

		Tap(screen.View.ExportButton);
		Tap(screen.m_exportConfirmAlertPresenter.View.ConfirmButton);
		RunUntil(() => screen.m_exportSuccessAlertPresenter.IsOpen);
		string code = screen.m_exportSuccessAlertPresenter.View.HeaderLabel.Text;
		// The success alert is closed directly before the import screen is opened.
		screen.m_exportSuccessAlertPresenter.Close();
		Tap(screen.View.ImportButton);
		import.View.TextField.Text = code;
		Tap(import.View.ContinueButton);
		RunUntil(() => import.m_importFailedAlertPresenter.IsOpen);
		// The code exported on this device is rejected when imported on the same device.
		Assert.Equal("Cannot transfer account onto the same device.", import.m_importFailedAlertPresenter.View.MessageLabel.Text);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void IntroStartGoesToTheTutorialOnTheFirstRunAndToTheMainMenuOnceItIsDone()
	{
		StartServices<LL2ServiceLoader>();
		SongMgmtScene<LL2MainAppPresenter>();
		IntroPresenter intro = Screen<IntroView, IntroPresenter>(ScreenMenuManager.PANEL_INTRO);
		BackgroundView background = intro.View.BackgroundView;
		intro.m_backgroundPresenter = background.gameObject.AddComponent<BackgroundPresenter>();
		intro.m_backgroundPresenter.m_audioSource = background.gameObject.AddComponent<AudioSource>();
		intro.m_backgroundPresenter.m_screenModel = View<ScreenModel>();
		AwayTo(TutorialScreen.PLACE, MainMenuScreen.PLACE);
		Go(IntroScreen.PLACE);
		AppController app = Service<AppController>();

		// Entering the intro place marks the intro as played.
		Assert.True(Service<MainAppModel>().HasIntroPlayed);
		Tap(intro.View.ScreenStartButton);
		Assert.Same(TutorialScreen.PLACE, app.CurrentPlace);
		// With the "FirstRunTutorial" preference set to 1, Start skips the tutorial and opens the
		// main menu.
		PlayerPrefs.SetInt("FirstRunTutorial", 1);
		Go(IntroScreen.PLACE);
		Tap(intro.View.ScreenStartButton);
		Assert.Same(MainMenuScreen.PLACE, app.CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// The tutorial's pages (the panel manager of the prefab it puts up), once the first is in.
	/// </summary>
	static UIPanelManager Pages(LL2TutorialPresenter tutorial)
	{
		// The panel manager is a private field, so it is read through reflection; it is waited on
		// until its first page is current, because the tutorial prefab is put up after the place
		// is entered.
		UIPanelManager pages = (UIPanelManager)typeof(LL2TutorialPresenter).GetField("m_TutorialPanelManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tutorial);
		RunUntil(() => pages.CurrentPanel != null);
		return pages;
	}

	[Fact]
	public void LL2TutorialTurnsItsPagesThenGoesBackOrFromTheVenuesMarksItSeenAndStartsTheGame()
	{
		StartServices<LL2ServiceLoader>();
		LL2TutorialPresenter tutorial = null;
		FromMainMenu<LL2MainAppPresenter>(TutorialScreen.PLACE, () =>
		{
			tutorial = Screen<LL2TutorialView, LL2TutorialPresenter>(ScreenMenuManager.PANEL_TUTORIAL);
			// Resource path of the tutorial prefab whose pages are turned.
			tutorial.m_TutorialResource = "LL2/Tutorial";
			tutorial.m_BlackCover = new GameObject("black cover");
			AwayTo(VenueSelectionScreen.PLACE);
		});
		UIPanelManager pages = Pages(tutorial);
		UIButton next = tutorial.View.ClickAheadButton;

		Assert.Equal(Str("TutorialClickToContinue"), tutorial.View.ContinueLabel.Text);
		// The tutorial has three pages, indexes 0 to 2; a tap on the last page leaves the
		// tutorial.
		Assert.Equal(0, pages.CurrentPanel.index);
		Tap(next);
		Tap(next);
		Assert.Equal(2, pages.CurrentPanel.index);
		Tap(next);
		// When entered from the main menu, finishing returns there and leaves the seen flag at 0.
		Assert.Same(MainMenuScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Equal(0, PlayerPrefs.GetInt(LL2TutorialPresenter.PREF_SEEN_TUTORIAL));

		// This time the tutorial is entered from venue selection, and finishing starts the game
		// instead.
		Go(VenueSelectionScreen.PLACE);
		Go(TutorialScreen.PLACE);
		Pages(tutorial);
		Tap(next);
		Tap(next);
		// Outcome listens for both the game launch and back, and its first item tells which one
		// the last tap sent.
		Assert.Equal(LLNotifications.LAUNCH_GAME_APP, Outcome(() => Tap(next), LLNotifications.LAUNCH_GAME_APP, LLNotifications.BACK_BUTTON)?.Item1);
		Assert.Equal(1, PlayerPrefs.GetInt(LL2TutorialPresenter.PREF_SEEN_TUTORIAL));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void AssetDownloadSceneFindsTheAvatarBodiesLoadedAndGoesOnToTheMainMenuScene()
	{
		StartServices<LL2ServiceLoader>();
		MainApp<LL2MainAppPresenter>();
		List<object> levels = new List<object>();
		// Level 3 is the asset download scene; any other level gets the song-management scene with
		// the main menu place.
		PlayerLoop.LevelLoader = level =>
		{
			levels.Add(level);
			if ((int)level == 3)
			{
				new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
				View<AssetDownloadSceneView>().gameObject.AddComponent<AssetDownloadScenePresenter>();
				View<AssetDownloadView>().gameObject.AddComponent<AssetDownloadPresenter>();
			}
			else
			{
				SongMgmtScene<LL2MainAppPresenter>();
				AwayTo(MainMenuScreen.PLACE);
			}
		};
		Go(AssetDownloadScreen.PLACE);
		Frames(2);

		// The asset download scene loads first, then moves on by itself to level 1, ending on the
		// main menu.
		Assert.Equal(new object[] { 3, 1 }, levels);
		Assert.Same(MainMenuScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void ChallengeTappedAsksToAcceptItAndOffersTheStoreForASongNotOwned()
	{
		StartServices<LL2ServiceLoader>();
		// FakeChallengesModel makes its list on unloading; GameModel sends the challenges.
		IChallengesModel challenges = Service<IChallengesModel>();
		challenges.Unload();
		// The challenge is from "Ana" on song 1003 with 4200 points; no song has been bought, so
		// the song is not owned.
		challenges.SendChallenge(new Challenge("Anonymous", new PerformanceData { Name = "Ana", SongId = 1003, Score = 4200 }));
		SongMgmtScene<LL2MainAppPresenter>();
		LL2MultiplayerChallengesPresenter screen = Screen<LL2MultiplayerChallengesView, LL2MultiplayerChallengesPresenter>(ScreenMenuManager.PANEL_MULTIPLAYER_CHALLENGES);
		screen.m_playerInfoBar = PlayerInfoBar();
		MultiplayerChallengesListView list = View<MultiplayerChallengesListView>(screen.transform);
		screen.m_listPresenter = list.gameObject.AddComponent<MultiplayerChallengesListPresenter>();
		Cells<MultiplayerChallengesListPresenter, MultiplayerChallengeCellPresenter>(list).GetComponent<MultiplayerChallengeCellView>()
			.m_songStarsView.gameObject.AddComponent<SongStarsPresenter>();
		ChallengeConfirmationAlertPresenter confirm = screen.m_challengeConfirmationAlertPresenter = Popup<ChallengeConfirmationAlertPresenter, MBModalAlertPopupView>();
		ChallengeSongNotOwnedAlertPresenter notOwned = screen.m_challengeSongNotOwnedAlertPresenter = Popup<ChallengeSongNotOwnedAlertPresenter, MBModalAlertPopupView>();
		AwayTo(StoreScreen.PLACE);
		Go(MultiplayerChallengesScreen.PLACE);
		RunUntil(() => list.ScrollList.Count == 1);
		MultiplayerChallengeCellView cell = list.ScrollList.GetComponentInChildren<MultiplayerChallengeCellView>();

		// The cell shows the challenger's name, the song's title and artist, and the score.
		Assert.Equal(new[] { "Ana", "Night Drive - Echo Lane", "4200" }, new[] { cell.ChallengerNameLabel.Text, cell.SongAndArtistLabel.Text, cell.ChallengerScoreLabel.Text });
		Tap(cell.Button);
		Assert.Equal(new[] { "Ana", "Think you can beat me at Night Drive?" }, new[] { confirm.View.HeaderLabel.Text, confirm.View.MessageLabel.Text });
		// Confirming closes the confirmation and, since song 1003 is not owned, opens the
		// not-owned alert, whose confirm button goes to the store.
		Tap(confirm.View.ConfirmButton);
		Assert.False(confirm.IsOpen);
		Assert.Equal("You Don't Own Night Drive. Do you want to get it?", notOwned.View.MessageLabel.Text);
		Tap(notOwned.View.ConfirmButton);
		Assert.Same(StoreScreen.PLACE, Service<AppController>().CurrentPlace);
		Assert.Empty(PlayerLoop.Errors);
	}
}
