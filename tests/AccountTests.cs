using System;
using System.IO;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The account, transfer, network, location and place history services of the app loader, against
/// the game server stand-in; each device keeps its data in a folder of its own.
/// </summary>
public class AccountTests : SceneKit
{
	class AppServiceLoader : TWAppServiceLoader
	{
	}

	public AccountTests()
	{
		Start("device");
	}

	/// <summary>
	/// Starts the app afresh on the device whose data is in that folder.
	/// </summary>
	private void Start(string device)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(m_dataPath, device));
		PlayerLoop.Reset();
		StartServices<AppServiceLoader>(false);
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
	private static (LLNotifications, object) Transfer(Action action)
	{
		(LLNotifications, object)? outcome = Outcome(action, LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR,
			LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR);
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
		RunToEnd(Service<HandleService>().SetHandle(Service<AccountModel>().UUID, "Dana").Execute(ServiceLocator.Get));

		(LLNotifications type, object code) exported = Transfer(() => Service<TransferAccountModel>().ExportAccount());
		Assert.Equal(LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, exported.type);
		Assert.Equal((LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, (object)101), Transfer(() => Service<TransferAccountModel>().ImportAccount((string)exported.code)));

		Start("new device");
		Assert.Equal((LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, (object)102), Transfer(() => Service<TransferAccountModel>().ImportAccount("export code")));
		Assert.Equal(LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, Transfer(() => Service<TransferAccountModel>().ImportAccount((string)exported.code)).Item1);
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
}
