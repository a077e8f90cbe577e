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
