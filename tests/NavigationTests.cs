/*
 * Checks that the AppController loads scene 1 for the main menu and binds its screen there. Going
 * to game play then unbinds the main menu and asks for scene 2. PlaceHistory is a list-backed
 * stack registered as the PlaceHistoryModel service. The level loader records every level
 * requested and builds the main menu only for level 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneKit;

public class NavigationTests
{
	class PlaceHistory : PlaceHistoryModel
	{
		private List<Place> m_places = new List<Place>();
		public void PushPlace(Place place) { m_places.Add(place); }
		/// <summary>
		/// An empty history gives null, and PopPlace then returns null without changing the list.
		/// </summary>
		public Place PeekPlace() { return m_places.Count > 0 ? m_places[m_places.Count - 1] : null; }
		public List<Place> History { get { return m_places; } }

		public Place PopPlace()
		{
			Place place = PeekPlace();
			if (place != null)
			{
				m_places.RemoveAt(m_places.Count - 1);
			}
			return place;
		}
	}

	[Fact]
	public void AppControllerLoadsTheMainMenuSceneBindsItsScreenAndUnbindsItOnLeaving()
	{
		PlayerLoop.Reset();
		ServiceLocator locator = ServiceLocator.Get;
		new FactoryServiceRegistration<LocalizationService, Strings>().RegisterService(locator);
		new FactoryServiceRegistration<PlaceHistoryModel, PlaceHistory>().RegisterService(locator);
		new FactoryServiceRegistration<AdManager, NoActionAdManager>().RegisterService(locator);
		new FactoryServiceRegistration<GamePlayModel, LL2XmlSongGamePlayModel>().RegisterService(locator);
		new FactoryServiceRegistration<DownloadModel, TWDownloadModel>().RegisterService(locator);
		GameObject start = new GameObject("start");
		Object.DontDestroyOnLoad(start);
		start.AddComponent<LL2MainAppPresenter>();
		start.AddComponent<LL2MainAppPresenterServiceRegistration>();

		List<object> levels = new List<object>();
		LL2MainMenuPresenter mainMenu = null;
		PlayerLoop.LevelLoader = level =>
		{
			// Every level requested is recorded, including those that build nothing.
			levels.Add(level);
			if ((int)level == 1)
			{
				SongMgmtScene<LL2MainAppPresenter>();
				mainMenu = Screen<LL2MainMenuView, LL2MainMenuPresenter>(ScreenMenuManager.PANEL_MAIN_MENU);
				mainMenu.m_multiplayerComingSoonPopup = Popup<MultiPlayerComingSoonAlertPresenter, MBModalAlertPopupView>();
			}
		};

		AppController app = locator.GetService<AppController>();
		Assert.True(app.GoToPlace(MainMenuScreen.PLACE));
		// Two frames load scene 1 and bind the main menu.
		Frames(2);

		// The scene loads exactly once.
		Assert.Equal(new object[] { 1 }, levels);
		Assert.Same(MainMenuScreen.PLACE, app.CurrentPlace);
		ScreenMenuManager menu = (ScreenMenuManager)Object.FindObjectOfType(typeof(ScreenMenuManager));
		Assert.Same(mainMenu.UIPanel, menu.CurrentPanel);
		LL2MainMenuView view = mainMenu.View;
		Assert.Equal(Str("MMQuickPlay"), view.SinglePlayerButton.Text);
		Assert.True(view.MoreGamesButton.IsHidden());
		Assert.True(view.BackButton.IsHidden());
		Assert.False(view.TopLogo.IsHidden());
		UIButton exit = view.ExitButton;
		Tap(exit);
		// The bound exit button asks the engine to quit.
		Assert.True(PlayerLoop.QuitRequested);

		// Game play is another scene: the main menu is unbound and that scene is asked for.
		PlayerLoop.QuitRequested = false;
		Assert.True(app.GoToPlace(GamePlayScreen.PLACE));
		Frames(1);
		Assert.Equal(new object[] { 1, 2 }, levels);
		Tap(exit);
		// The unbound main menu's exit button no longer quits.
		Assert.False(PlayerLoop.QuitRequested);
		Assert.Empty(PlayerLoop.Errors);
	}
}
