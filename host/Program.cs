using System;
using System.Reflection;
using Server;
using UnityEngine;

/// <summary>
/// Does what the engine does when it opens a game's first scene: builds the scene's objects, with the
/// game server stand-in running and the client pointed at it, and runs frames until the first place
/// asks for its scene. Usage: host LL2|DL.
/// </summary>
public static class Program
{
	private const int FRAME_LIMIT = 300;

	public static int Main(string[] args)
	{
		string game = args.Length == 1 ? args[0] : null;
		if (game != "LL2" && game != "DL")
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- LL2|DL");
			return 2;
		}
		using (GameServer server = new GameServer())
		{
			Environment.SetEnvironmentVariable("TW_SERVICE_URL", server.Url);
			Console.WriteLine("game server stand-in at " + server.Url + ", data in " + Application.persistentDataPath);
			Place place;
			object scene = Start(game, out place);
			if (scene == null)
			{
				Console.WriteLine("no scene requested in " + FRAME_LIMIT + " frames");
				return 1;
			}
			Console.WriteLine("scene " + scene + " requested for place " + place + ", " + PlayerLoop.Errors.Count + " errors");
			return PlayerLoop.Errors.Count == 0 ? 0 : 1;
		}
	}

	/// <summary>
	/// Opens the game's first scene in a new engine world and runs frames until a scene is requested;
	/// returns that scene (null when none was within the frame limit) and the place waiting for it.
	/// </summary>
	public static object Start(string game, out Place place)
	{
		PlayerLoop.Reset();
		object requested = null;
		int frame = 0;
		PlayerLoop.LevelLoader = level =>
		{
			requested = level;
			Console.WriteLine("frame " + frame + ": the engine is asked to load scene " + level);
		};

		Console.WriteLine("opening the first scene of " + game + ": AppStartup with " + game + "ServiceLoader, and its children");
		GameObject startup = new GameObject("AppStartup");
		startup.AddComponent<AppStartup>();
		if (game == "LL2")
		{
			startup.AddComponent<LL2ServiceLoader>();
			Child<LL2AvatarClosetModel>(startup).AddComponent<AvatarClosetServiceRegistration>();
			Child<LL2MainAppPresenter>(startup).AddComponent<LL2MainAppPresenterServiceRegistration>();
		}
		else
		{
			startup.AddComponent<DLServiceLoader>();
			Child<DLAvatarClosetModel>(startup).AddComponent<AvatarClosetServiceRegistration>();
			Child<DLMainAppPresenter>(startup);
		}
		Child<FSSongLibraryModel>(startup).AddComponent<SongLibraryModelServiceRegistration>();
		Child<TWGoldNoteStoreModel>(startup).AddComponent<GoldNoteStoreServiceRegistration>();

		while (requested == null && frame < FRAME_LIMIT)
		{
			frame++;
			PlayerLoop.Step();
		}
		MainAppPresenter app = ServiceLocator.Get.GetService<AppController>() as MainAppPresenter;
		place = app == null ? null : (Place)typeof(MainAppPresenter).GetField("m_pendingPlace", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(app);
		return requested;
	}

	/// <summary>
	/// A child object of the startup object, kept with it across scenes, holding a service for its
	/// registration beside it (DL's main app presenter is found as the scene's AppController).
	/// </summary>
	private static GameObject Child<TModel>(GameObject parent) where TModel : Component
	{
		Console.WriteLine("  scene object " + typeof(TModel).Name);
		GameObject go = new GameObject(typeof(TModel).Name);
		go.transform.parent = parent.transform;
		go.AddComponent<TModel>();
		return go;
	}
}
