using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The server models and requests against the game server stand-in, through the app's services and
/// the engine's player loop.
/// </summary>
public class ServerTests : IDisposable
{
	private readonly GameServer m_server = new GameServer();
	private readonly string m_dataPath = Directory.CreateTempSubdirectory("server-tests").FullName;

	/// <summary>
	/// The first scene's services, the song library of the song management scene, a fresh data
	/// folder and the client pointed at the server.
	/// </summary>
	public ServerTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", m_dataPath);
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", m_server.Url);
		PlayerLoop.Reset();
		new GameObject("startup").AddComponent<LL2ServiceLoader>().LoadServices(true);
		GameObject library = new GameObject("song library");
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

	/// <summary>
	/// Runs frames until done, or for 10 s of real time while the replies come in.
	/// </summary>
	private static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			PlayerLoop.Step();
			Thread.Sleep(1);
		}
	}

	private static StoreModel LoadedStore()
	{
		StoreModel store = Service<StoreModel>();
		store.Load();
		RunUntil(() => store.IsLoaded || store.IsError);
		Assert.True(store.IsLoaded, store.ErrorMessage);
		return store;
	}

	[Fact]
	public void StoreLoadsGoldNotesPaidPacksAndFreeSongs()
	{
		StoreModel store = LoadedStore();

		Assert.Equal(GameServer.StartGoldNotes, Service<MyGoldNotesModel>().Qty);
		Assert.Equal(new[] { "Starter Pack", "Echo Lane Hits", "Free Picks" }, store.SongPacks.Select(p => p.PackName));
		Assert.Equal(new[] { 100, 250, 0 }, store.SongPacks.Select(p => p.GoldNotesQty));
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, store.SongPacks[0].Songs.Select(s => s.Title));
		Assert.False(store.SongPacks[0].IsOwned);
		Assert.Equal(new[] { "Open Road", "Open Air" }, store.FreeSongs.Select(s => s.Title));
	}

	[Fact]
	public void PackPurchaseSpendsGoldNotesAndOwnsThePackOnlyWhenAffordable()
	{
		StoreModel store = LoadedStore();
		PurchaseNotifications result = PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST;
		NotificationTypeListener success = n => result = PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS;
		NotificationTypeListener failure = n => result = PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE;
		NotificationBus.Get.RegisterListener(PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS, success);
		NotificationBus.Get.RegisterListener(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, failure);
		try
		{
			store.PurchasePack("3001");
			RunUntil(() => result != PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST);
			Assert.Equal(PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS, result);
			Assert.Equal(GameServer.StartGoldNotes - 100, Service<MyGoldNotesModel>().Qty);
			Assert.True(store.SongPacks[0].IsOwned);
			Assert.Equal(new[] { "1001", "1002" }, store.StoreLibrarySongs.Select(s => s.Id));
			RunUntil(() => store.SongPacks[0].Songs.All(s => s.DownloadState == DownloadState.DOWNLOADED));
			Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Service<SongLibraryModel>().PlayableSongs.Select(s => s.Title));

			result = PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST;
			store.PurchasePack("3002");
			RunUntil(() => result != PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST);
			Assert.Equal(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, result);
			Assert.False(store.SongPacks[1].IsOwned);
		}
		finally
		{
			NotificationBus.Get.RemoveListener(PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS, success);
			NotificationBus.Get.RemoveListener(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, failure);
		}
	}

	[Fact]
	public void SubmittedScoreIsRankedOnTheLeaderBoard()
	{
		AccountModel account = Service<AccountModel>();
		ScoreSubmissionRequest submission = Service<ScoreSubmissionService>().SubmitScore(account.UUID, "1001", 1, 8000);
		bool submitted = false;
		ServiceLocator.Get.StartCoroutine(Then(submission.Execute(ServiceLocator.Get), () => submitted = true));
		RunUntil(() => submitted);
		Assert.False(submission.IsError, submission.Error);
		Assert.Equal(2, submission.RegionRankForRegionType(RegionType.GLOBAL).Rank);

		LeaderBoardModel board = Service<LeaderBoardModel>();
		board.Song = new TWSongModel { Id = "1001" };
		board.DifficultyLevel = new DifficultyLevelModel(1, true, 0, 0);
		board.Load();
		RunUntil(() => board.IsLoaded || board.IsError);

		Assert.True(board.IsLoaded, board.ErrorMessage);
		Assert.Equal(new[] { 9000, 8000, 7000, 5000 }, board.Scores.Select(s => s.Score));
		Assert.Equal(new[] { 1, 2, 3, 4 }, board.Scores.Select(s => s.Rank));
		Assert.Equal("Ana", board.Scores[0].PlayerName);
		Assert.Equal(1, board.PlayerItemIndex);
	}

	[Fact]
	public void StoppedServerLeavesTheModelInNetworkError()
	{
		m_server.Dispose();
		MyGoldNotesModel goldNotes = Service<MyGoldNotesModel>();
		goldNotes.Load();
		RunUntil(() => goldNotes.IsLoaded || goldNotes.IsError);

		Assert.False(goldNotes.IsLoaded);
		Assert.Equal(ErrorType.NETWORK, goldNotes.ErrorType);
	}

	private static System.Collections.IEnumerator Then(System.Collections.IEnumerator first, Action then)
	{
		yield return ServiceLocator.Get.StartCoroutine(first);
		then();
	}
}
