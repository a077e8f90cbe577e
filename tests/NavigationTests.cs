using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NavigationTests
{
	class Strings : LocalizationService
	{
		public string GetString(string tag) { return tag; }
	}

	class PlaceHistory : PlaceHistoryModel
	{
		private List<Place> m_places = new List<Place>();
		public void PushPlace(Place place) { m_places.Add(place); }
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

	class Blocker : MBView
	{
	}

	static void Tap(UIButton button)
	{
		button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
	}

	static P Placement<P, T>(Transform parent) where P : PrefabGenericObjectPlacement<T> where T : Component
	{
		P placement = new GameObject(typeof(P).Name).AddComponent<P>();
		placement.transform.parent = parent;
		placement.m_prefab = new GameObject("prefab").AddComponent<T>();
		return placement;
	}

	/// <summary>
	/// The song-management scene as LL2 holds it: the presenter registry, the ScreenMenuManager with
	/// the main menu panel (presenter and view, a placement for each control), and the scene's app
	/// presenter with its view, model and modal alert layer.
	/// </summary>
	static LL2MainMenuPresenter SongMgmtScene()
	{
		MBPlacePresenterRegistry registry = new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		ScreenMenuManager menu = new GameObject("menu").AddComponent<ScreenMenuManager>();
		menu.m_presenterRegistry = registry;

		GameObject screen = new GameObject("main menu");
		screen.transform.parent = menu.transform;
		screen.AddComponent<UIPanel>().index = ScreenMenuManager.PANEL_MAIN_MENU;
		LL2MainMenuView view = screen.AddComponent<LL2MainMenuView>();
		foreach (FieldInfo f in typeof(LL2MainMenuView).GetFields())
		{
			f.SetValue(view, f.FieldType == typeof(LLButtonPlacement)
				? Placement<LLButtonPlacement, UIButton>(screen.transform)
				: (object)Placement<LLSpritePlacement, PackedSprite>(screen.transform));
		}
		LL2MainMenuPresenter presenter = screen.AddComponent<LL2MainMenuPresenter>();
		presenter.m_multiplayerComingSoonPopup = new GameObject("popup").AddComponent<MultiPlayerComingSoonAlertPresenter>();

		GameObject alerts = new GameObject("alerts");
		alerts.AddComponent<Blocker>();
		alerts.AddComponent<ModalAlertPresenter>();
		GameObject app = new GameObject("song mgmt app");
		SongMgmtAppView appView = app.AddComponent<SongMgmtAppView>();
		appView.m_loadingCircle = new GameObject("circle").AddComponent<PackedSprite>();
		appView.m_modalAlertView = alerts.GetComponent<Blocker>();
		app.AddComponent<SongMgmtAppModel>();
		app.AddComponent<LL2SongMgmtAppPresenter>();
		return presenter;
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
			levels.Add(level);
			if ((int)level == 1)
			{
				mainMenu = SongMgmtScene();
			}
		};

		AppController app = locator.GetService<AppController>();
		Assert.True(app.GoToPlace(MainMenuScreen.PLACE));
		PlayerLoop.Run(2);

		Assert.Equal(new object[] { 1 }, levels);
		Assert.Same(MainMenuScreen.PLACE, app.CurrentPlace);
		ScreenMenuManager menu = (ScreenMenuManager)Object.FindObjectOfType(typeof(ScreenMenuManager));
		Assert.Same(mainMenu.UIPanel, menu.CurrentPanel);
		LL2MainMenuView view = mainMenu.View;
		Assert.Equal(LStr.Get("MMQuickPlay"), view.SinglePlayerButton.Text);
		Assert.True(view.MoreGamesButton.IsHidden());
		Assert.True(view.BackButton.IsHidden());
		Assert.False(view.TopLogo.IsHidden());
		UIButton exit = view.ExitButton;
		Tap(exit);
		Assert.True(PlayerLoop.QuitRequested);

		// Game play is another scene: the main menu is unbound and that scene is asked for.
		PlayerLoop.QuitRequested = false;
		Assert.True(app.GoToPlace(GamePlayScreen.PLACE));
		PlayerLoop.Run(1);
		Assert.Equal(new object[] { 1, 2 }, levels);
		Tap(exit);
		Assert.False(PlayerLoop.QuitRequested);
		Assert.Empty(PlayerLoop.Errors);
	}
}
