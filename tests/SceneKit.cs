using System;
using System.Collections;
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
/// Shared kit of the tests: a reset engine, a fresh data folder and the game server stand-in per
/// test; the game's services, store and purchases; a song-management scene; views with their
/// controls filled.
/// </summary>
public abstract class SceneKit : IDisposable
{
	protected static GameServer m_server;
	protected readonly string m_dataPath = Directory.CreateTempSubdirectory("scene-tests").FullName;

	protected SceneKit()
	{
		m_server = new GameServer();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", m_dataPath);
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", m_server.Url);
		PlayerLoop.Reset();
	}

	public void Dispose()
	{
		m_server.Dispose();
		PlayerLoop.Reset();
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", null);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Directory.Delete(m_dataPath, true);
	}

	/// <summary>
	/// The first scene's services (LL2ServiceLoader or DLServiceLoader) and, with songLibrary, the
	/// song library, kept across scenes.
	/// </summary>
	public static void StartServices<L>(bool songLibrary = true) where L : ServiceLoader
	{
		GameObject startup = new GameObject("startup");
		Object.DontDestroyOnLoad(startup);
		(Add(startup, typeof(L)) as ServiceLoader).LoadServices(true);
		if (!songLibrary)
		{
			return;
		}
		GameObject library = new GameObject("song library");
		Object.DontDestroyOnLoad(library);
		library.AddComponent<FSSongLibraryModel>();
		library.AddComponent<SongLibraryModelServiceRegistration>();
	}

	/// <summary>
	/// Localization that answers each tag with the tag.
	/// </summary>
	public class Strings : LocalizationService
	{
		public string GetString(string tag) { return tag; }
	}

	public static T Service<T>() where T : class
	{
		return ServiceLocator.Get.GetService<T>();
	}

	/// <summary>
	/// Runs that many frames.
	/// </summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.Step();
		}
	}

	/// <summary>
	/// The game's string for the tag, which its string files must hold: a label compared with it is
	/// not blank.
	/// </summary>
	public static string Str(string tag)
	{
		string text = LStr.Get(tag);
		Assert.False(string.IsNullOrEmpty(text), "no string for " + tag);
		return text;
	}

	/// <summary>
	/// Runs frames until done, or for 10 s of real time while the server's replies come in.
	/// </summary>
	public static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			PlayerLoop.Step();
			Thread.Sleep(1);
		}
	}

	/// <summary>
	/// Runs a coroutine on the service locator, and frames until it has ended.
	/// </summary>
	public static void RunToEnd(IEnumerator coroutine)
	{
		bool done = false;
		IEnumerator Then()
		{
			yield return ServiceLocator.Get.StartCoroutine(coroutine);
			done = true;
		}
		ServiceLocator.Get.StartCoroutine(Then());
		RunUntil(() => done);
	}

	/// <summary>
	/// Does the action, then runs frames until one of the notifications named has come: the last
	/// that came, with its body, or null.
	/// </summary>
	public static (T, object)? Outcome<T>(Action action, params T[] types)
	{
		(T, object)? outcome = null;
		NotificationTypeListener[] listeners = types.Select(t => (NotificationTypeListener)(n => outcome = (t, n.Body))).ToArray();
		for (int i = 0; i < types.Length; i++)
		{
			NotificationBus.Get.RegisterListener(types[i], listeners[i]);
		}
		action();
		RunUntil(() => outcome != null);
		for (int i = 0; i < types.Length; i++)
		{
			NotificationBus.Get.RemoveListener(types[i], listeners[i]);
		}
		return outcome;
	}

	/// <summary>
	/// Sets the player's handle through the handle selection model and waits for the reply.
	/// </summary>
	public static void SetHandle(string handle)
	{
		bool done = false;
		Service<HandleSelectionModel>().SetHandle(handle, new ServiceAsyncResponseHandler<SetHandleRequest>(r => done = true, r => done = true));
		RunUntil(() => done);
	}

	/// <summary>
	/// Gives this device's account that many gold notes on the server stand-in: billing can't be
	/// had, so only a test's own call gives any.
	/// </summary>
	public static void GoldNotes(int qty)
	{
		m_server.SetGoldNotes(Service<AccountModel>().UUID, qty);
	}

	/// <summary>
	/// The store, loaded.
	/// </summary>
	public static StoreModel LoadedStore()
	{
		StoreModel store = Service<StoreModel>();
		store.Load();
		RunUntil(() => store.IsLoaded || store.IsError);
		Assert.True(store.IsLoaded, store.ErrorMessage);
		return store;
	}

	/// <summary>
	/// The Starter Pack's first song, bought and downloaded into the library.
	/// </summary>
	public static LibrarySongModel OwnedSong()
	{
		StoreModel store = LoadedStore();
		GoldNotes(100);
		store.PurchasePack("3001");
		SongLibraryModel library = Service<SongLibraryModel>();
		RunUntil(() => library.GetSongById("1001") != null);
		return library.GetSongById("1001");
	}

	public static void Tap(AutoSpriteControlBase control)
	{
		control.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
	}

	public static Component Add(GameObject go, Type type)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
	}

	/// <summary>
	/// A GameObject holding a view of type V with its fields filled (see Fill).
	/// </summary>
	public static V View<V>(Transform parent = null) where V : Component
	{
		V view = Child(typeof(V).Name, parent).AddComponent<V>();
		Fill(view);
		return view;
	}

	/// <summary>
	/// That many views V (see View), for a view's array field.
	/// </summary>
	public static V[] Views<V>(int count, Transform parent = null) where V : Component
	{
		return Enumerable.Range(0, count).Select(i => View<V>(parent)).ToArray();
	}

	/// <summary>
	/// A popup as its scene holds it: the filled view V and the presenter P beside it, hidden until
	/// opened.
	/// </summary>
	public static P Popup<P, V>() where P : Component where V : Component
	{
		V view = View<V>();
		view.gameObject.SetActiveRecursively(false);
		return view.gameObject.AddComponent<P>();
	}

	/// <summary>
	/// Fills each empty public field of a component as its scene would: a placement gets a prefab of
	/// its managed type, a field of a concrete component type (other than a presenter) a child
	/// GameObject with that component (a prefab field, a root one; a list item field, the view's
	/// own object), a GameObject field a child object. The game's own components made so are filled
	/// in turn, and each control gets a label child. Each object made has a renderer. Abstract types,
	/// arrays and presenters are left to the test.
	/// </summary>
	public static void Fill(Component view)
	{
		Fill(view, 8);
	}

	private static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	private static void Fill(Component view, int depth)
	{
		foreach (FieldInfo f in view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType;
			if (f.GetValue(view) != null || depth == 0)
			{
				continue;
			}
			if (type == typeof(GameObject))
			{
				f.SetValue(view, Child(f.Name, view.transform));
			}
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Presenter).IsAssignableFrom(type))
			{
				// A list cell (its background, header or footer) is itself the item the scroll list holds.
				bool prefab = f.Name.ToLower().Contains("prefab");
				GameObject go = typeof(IUIListObject).IsAssignableFrom(type) && !prefab ? view.gameObject : Child(f.Name, prefab ? null : view.transform);
				Component c = Add(go, type);
				Type managed = ManagedType(type);
				if (managed != null)
				{
					Component copied = Add(Child(f.Name + " prefab", null), managed);
					type.GetField("m_prefab").SetValue(c, copied);
					FillOwn(copied, depth - 1);
				}
				FillOwn(c, depth - 1);
				f.SetValue(view, c);
			}
		}
	}

	private static void FillOwn(Component c, int depth)
	{
		if (c is AutoSpriteControlBase && c.GetComponentInChildren<SpriteText>() == null)
		{
			GameObject label = new GameObject("label");
			label.transform.parent = c.transform;
			label.AddComponent<SpriteText>();
		}
		if (c.GetType().Assembly == typeof(MBView).Assembly)
		{
			Fill(c, depth);
		}
	}

	private static Type ManagedType(Type type)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PrefabGenericObjectPlacement<>))
			{
				return t.GetGenericArguments()[0];
			}
		}
		return null;
	}

	/// <summary>
	/// A cell list view LV (a GenericCellListView, filled) with its presenter LP under parent (see
	/// Cells).
	/// </summary>
	public static LV List<LV, LP, CP>(Component parent) where LV : ListView where LP : Component where CP : Component
	{
		LV list = View<LV>(parent.transform);
		Cells<LP, CP>(list);
		return list;
	}

	/// <summary>
	/// Gives a filled cell list view its presenter LP, and its cell prefab the cell presenter CP
	/// and the presenters of the shared cell parts: sample and download controls, and thumbnails
	/// (set in CP's field of that type where it has one).
	/// </summary>
	public static CP Cells<LP, CP>(ListView list) where LP : Component where CP : Component
	{
		list.gameObject.AddComponent<LP>();
		FieldInfo factory = list.GetType().GetField("m_cellFactory");
		Component cell = (Component)factory.FieldType.GetField("m_cellPrefab").GetValue(factory.GetValue(list));
		CP presenter = cell.gameObject.AddComponent<CP>();
		foreach (SamplePlayControlsView controls in cell.GetComponentsInChildren<SamplePlayControlsView>())
		{
			controls.gameObject.AddComponent<AudioSource>();
			controls.gameObject.AddComponent<SamplePlayControlsPresenter>();
		}
		foreach (DownloadControlsView controls in cell.GetComponentsInChildren<DownloadControlsView>())
		{
			controls.gameObject.AddComponent<DownloadControlsPresenter>();
		}
		foreach (ClippableMeshView art in cell.GetComponentsInChildren<ClippableMeshView>())
		{
			SongThumbnailPresenter thumbnail = art.gameObject.AddComponent<SongThumbnailPresenter>();
			foreach (FieldInfo field in typeof(CP).GetFields().Where(f => f.FieldType == typeof(SongThumbnailPresenter)))
			{
				field.SetValue(presenter, thumbnail);
			}
		}
		return presenter;
	}

	/// <summary>
	/// A presenter P beside its filled view V.
	/// </summary>
	public static P Part<P, V>(Transform parent = null) where P : Component where V : Component
	{
		return View<V>(parent).gameObject.AddComponent<P>();
	}

	/// <summary>
	/// The song-management scene as the game holds it: the presenter registry, the ScreenMenuManager,
	/// the scene's app presenter (the game's own) with its view, model and modal alert layer, and the first scene's
	/// main app presenter M kept across scenes as the AppController. Add the screens (Screen) and Go
	/// to the first place before any other frame runs: the scene starts on that frame.
	/// </summary>
	public static SongMgmtAppPresenter SongMgmtScene<M>() where M : MainAppPresenter
	{
		MainApp<M>();

		new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		ScreenMenuManager menu = new GameObject("menu").AddComponent<ScreenMenuManager>();
		menu.m_presenterRegistry = (MBPlacePresenterRegistry)Object.FindObjectOfType(typeof(MBPlacePresenterRegistry));

		GameObject alerts = new GameObject("alerts");
		alerts.AddComponent<MBView>();
		alerts.AddComponent<ModalAlertPresenter>();
		GameObject app = new GameObject("song mgmt app");
		SongMgmtAppView appView = app.AddComponent<SongMgmtAppView>();
		appView.m_loadingCircle = new GameObject("circle").AddComponent<PackedSprite>();
		appView.m_modalAlertView = alerts.GetComponent<MBView>();
		app.AddComponent<SongMgmtAppModel>();
		return (SongMgmtAppPresenter)Add(app, typeof(M) == typeof(DLMainAppPresenter) ? typeof(DLSongMgmtAppPresenter) : typeof(LL2SongMgmtAppPresenter));
	}

	/// <summary>
	/// The first scene's main app presenter M, kept across scenes as the AppController; made once.
	/// </summary>
	public static void MainApp<M>() where M : MainAppPresenter
	{
		if (Object.FindObjectOfType(typeof(M)) == null)
		{
			GameObject start = new GameObject("main app");
			Object.DontDestroyOnLoad(start);
			Add(start, typeof(M));
			start.AddComponent<GenericMBServiceRegistration<AppController>>();
		}
	}

	/// <summary>
	/// For the places of scene 1 (the main menu; LL2's career and options too): the main app M, and
	/// the engine set to load scene 1 as the song-management scene with the screens that screens adds.
	/// </summary>
	public static void LoadsSongMgmtScene<M>(Action screens) where M : MainAppPresenter
	{
		MainApp<M>();
		PlayerLoop.LevelLoader = level =>
		{
			SongMgmtScene<M>();
			screens();
		};
	}

	/// <summary>
	/// A place whose screen is tested elsewhere: it only shows that the app went there.
	/// </summary>
	public class Away : PlacePresenter
	{
		public Away(Place place) { Place = place; }
		public Place Place { get; private set; }
		public void Reset() { }
		public void Bind() { }
		public void Go() { }
		public void Unbind() { }
	}

	/// <summary>
	/// Registers a stand-in (Away) for each place with the scene's presenter registry.
	/// </summary>
	public static void AwayTo(params Place[] places)
	{
		MBPlacePresenterRegistry registry = (MBPlacePresenterRegistry)Object.FindObjectOfType(typeof(MBPlacePresenterRegistry));
		foreach (Place place in places)
		{
			registry.RegisterPresenter(new Away(place));
		}
	}

	/// <summary>
	/// An LL2 screen's player-info bar with its internet drop alert.
	/// </summary>
	public static LL2PlayerInfoPresenter PlayerInfoBar()
	{
		LL2PlayerInfoPresenter bar = View<PlayerInfoView>().gameObject.AddComponent<LL2PlayerInfoPresenter>();
		bar.m_internetDropAlert = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		return bar;
	}

	/// <summary>
	/// A region rank button of a results screen.
	/// </summary>
	public static RegionRankButtonPresenter RankButton(Component screen)
	{
		RegionRankButtonPlacement placement = View<RegionRankButtonPlacement>(screen.transform);
		RegionRankButtonPresenter button = placement.gameObject.AddComponent<RegionRankButtonPresenter>();
		button.m_viewPlacement = placement;
		return button;
	}

	/// <summary>
	/// LL2's song pack purchase dialogs.
	/// </summary>
	public static PurchaseSongPackDialogSequencePresenter Purchases()
	{
		PurchaseSongPackDialogSequencePresenter sequence = new GameObject("sequence").AddComponent<PurchaseSongPackDialogSequencePresenter>();
		sequence.m_confirmationAlertPresenter = Popup<LL2PurchaseConfirmationAlertPresenter, LL2PurchaseConfirmationAlertView>();
		sequence.m_balanceAlertPresenter = Popup<LL2PurchaseBalanceAlertPresenter, LL2PurchaseBalanceAlertView>();
		sequence.m_purchaseCompleteAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		sequence.m_purchaseFailedAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		return sequence;
	}

	/// <summary>
	/// A screen of the song-management scene: a panel under the ScreenMenuManager holding the filled
	/// view V and the presenter P.
	/// </summary>
	public static P Screen<V, P>(int panel) where V : Component where P : Component
	{
		ScreenMenuManager menu = (ScreenMenuManager)Object.FindObjectOfType(typeof(ScreenMenuManager));
		V view = View<V>(menu.transform);
		view.gameObject.AddComponent<UIPanel>().index = panel;
		return view.gameObject.AddComponent<P>();
	}

	/// <summary>
	/// Goes to a place through the AppController and runs the frame that starts the scene.
	/// </summary>
	public static void Go(Place place)
	{
		Service<AppController>().GoToPlace(place);
		PlayerLoop.Step();
	}
}
