using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The account, transfer, network, location and place history services of the app loader, against
/// the game server stand-in; each device keeps its data in a folder of its own.
/// </summary>
public class AccountTests : IDisposable
{
	class AppServiceLoader : TWAppServiceLoader
	{
	}

	class Screen : PlacePresenter
	{
		public Screen(Place place) { Place = place; }
		public Place Place { get; private set; }
		public void Reset() { }
		public void Bind() { }
		public void Go() { }
		public void Unbind() { }
	}

	class SongMgmt : SongMgmtAppPresenter
	{
		protected override Place DefaultPlace { get { return MainMenuScreen.PLACE; } }
		public void Show(Place place) { ChangePlace(place, true); }
	}

	private GameServer m_server = new GameServer();
	private readonly string m_root = Directory.CreateTempSubdirectory("account-tests").FullName;

	public AccountTests()
	{
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", m_server.Url);
		Start("device");
	}

	public void Dispose()
	{
		m_server.Dispose();
		PlayerLoop.Reset();
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", null);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Directory.Delete(m_root, true);
	}

	/// <summary>
	/// Starts the app afresh on the device whose data is in that folder.
	/// </summary>
	private void Start(string device)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(m_root, device));
		PlayerLoop.Reset();
		new GameObject("startup").AddComponent<AppServiceLoader>().LoadServices(true);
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

	private static T Loaded<T>() where T : class, LoadableModel
	{
		T model = Service<T>();
		model.Load();
		RunUntil(() => model.IsLoaded || model.IsError);
		Assert.True(model.IsLoaded, model.ErrorMessage);
		return model;
	}

	/// <summary>
	/// The transfer notification that the action brings about, with its body.
	/// </summary>
	private static (LLNotifications, object) Outcome(Action action)
	{
		LLNotifications[] types = { LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR,
			LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR };
		(LLNotifications, object)? outcome = null;
		NotificationTypeListener[] listeners = types.Select(t => (NotificationTypeListener)(n => outcome = (t, n.Body))).ToArray();
		for (int i = 0; i < types.Length; i++)
		{
			NotificationBus.Get.RegisterListener(types[i], listeners[i]);
		}
		try
		{
			action();
			RunUntil(() => outcome != null);
		}
		finally
		{
			for (int i = 0; i < types.Length; i++)
			{
				NotificationBus.Get.RemoveListener(types[i], listeners[i]);
			}
		}
		Assert.NotNull(outcome);
		return outcome.Value;
	}

	[Fact]
	public void AccountKeepsItsUUIDAcrossARestart()
	{
		string uuid = Service<AccountModel>().UUID;

		Start("device");
		Assert.Equal(uuid, Loaded<AccountModel>().UUID);
		Start("other device");
		Assert.NotEqual(uuid, Service<AccountModel>().UUID);
	}

	[Fact]
	public void ExportedAccountMovesToTheDeviceThatImportsItsCode()
	{
		bool handleSet = false;
		SetHandleRequest setHandle = Service<HandleService>().SetHandle(Service<AccountModel>().UUID, "Dana");
		ServiceLocator.Get.StartCoroutine(Then(setHandle.Execute(ServiceLocator.Get), () => handleSet = true));
		RunUntil(() => handleSet);

		(LLNotifications type, object code) exported = Outcome(() => Service<TransferAccountModel>().ExportAccount());
		Assert.Equal(LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, exported.type);
		Assert.Equal((LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, (object)101), Outcome(() => Service<TransferAccountModel>().ImportAccount((string)exported.code)));

		Start("new device");
		Assert.Equal((LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, (object)102), Outcome(() => Service<TransferAccountModel>().ImportAccount("export code")));
		Assert.Equal(LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, Outcome(() => Service<TransferAccountModel>().ImportAccount((string)exported.code)).Item1);
		Assert.Equal("Dana", Loaded<HandleModel>().Handle);
	}

	[Fact]
	public void LocationFoundIsSavedRestoredAndForgotten()
	{
		StubGPSLocationModel gps = (StubGPSLocationModel)Service<GPSLocationModel>();
		gps.m_cityName = "Lyon";
		gps.m_countryName = "France";
		gps.Reload();
		RunUntil(() => gps.IsLoaded);
		// as GPSFindLocationButtonPresenter does on a fix
		Service<CurrentLocationModel>().UpdateLocation(gps.LocationInfo, true);

		Start("device");
		CurrentLocationModel location = Loaded<CurrentLocationModel>();
		Assert.Equal("Lyon, France", location.LocationInfo.ToDefaultDisplayString());
		Assert.Equal(new[] { "Lyon, France" }, Loaded<RecentLocationsModel>().RecentLocations.Select(l => l.ToDefaultDisplayString()));
		location.ForgetLocation(true);
		Assert.False(location.IsLocationSet);

		Start("device");
		Assert.False(Loaded<CurrentLocationModel>().IsLocationSet);
	}

	[Fact]
	public void BackButtonReturnsThroughThePlaceHistory()
	{
		MBPlacePresenterRegistry registry = new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		foreach (Place place in new Place[] { MainMenuScreen.PLACE, OptionsScreen.PLACE, LocationScreen.PLACE })
		{
			registry.RegisterPresenter(new Screen(place));
		}
		SongMgmt app = new GameObject("song mgmt").AddComponent<SongMgmt>();
		app.Bind();
		try
		{
			app.Show(MainMenuScreen.PLACE);
			app.Show(OptionsScreen.PLACE);
			app.Show(LocationScreen.PLACE);

			NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
			Assert.Same(OptionsScreen.PLACE, app.CurrentPlace);
			NotificationBus.Get.Dispatch(LLNotifications.BACK_BUTTON);
			Assert.Same(MainMenuScreen.PLACE, app.CurrentPlace);
			Assert.Empty(Service<PlaceHistoryModel>().History);
		}
		finally
		{
			app.Unbind();
		}
	}

	[Fact]
	public void TransportErrorTurnsReachabilityOffUntilAHealthCheckGetsThrough()
	{
		NetworkAccessModel network = Service<NetworkAccessModel>();
		int drops = 0;
		network.LoadFailed += (sender, args) => drops++;
		Assert.True(network.CheckAndUpdateLLServerReachability());

		int port = new Uri(m_server.Url).Port;
		m_server.Dispose();
		MyGoldNotesModel goldNotes = Service<MyGoldNotesModel>();
		goldNotes.Load();
		RunUntil(() => goldNotes.IsError);
		Assert.Equal(1, drops);
		Assert.False(network.IsInternetReachable);

		m_server = new GameServer(port);
		RunUntil(() => network.CheckAndUpdateLLServerReachability());
		Assert.True(network.IsInternetReachable);
	}

	private static System.Collections.IEnumerator Then(System.Collections.IEnumerator first, Action then)
	{
		yield return ServiceLocator.Get.StartCoroutine(first);
		then();
	}
}
