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
	class AppServiceLoader : LL2ServiceLoader
	{
		protected override void DoSetFactoryServiceRegistrations()
		{
			base.DoSetFactoryServiceRegistrations();
			new FactoryServiceRegistration<AccountModel, TmpAccount>().SetServiceRegistration(this);
			new FactoryServiceRegistration<NetworkAccessModel, TmpNet>().SetServiceRegistration(this);
			new FactoryServiceRegistration<TWServiceConfig, SettingsTWServiceConfig>().SetServiceRegistration(this);
		}
	}
	public class TmpAccount : AbstractCoLoadableModel, AccountModel
	{
		public string UUID { get { return "tmp-uuid"; } }
		protected override System.Collections.IEnumerator DoLoadCoroutine() { LoadSuccess(); yield break; }
		protected override void DoUnload() {}
	}
	public class TmpNet : AbstractCoLoadableModel, NetworkAccessModel
	{
		public bool CheckAndUpdateLLServerReachability() { return true; }
		public bool IsInternetReachable { get { return true; } }
		public void TWSReachable() {}
		public void UpdateForError(ErrorType t) {}
		protected override System.Collections.IEnumerator DoLoadCoroutine() { LoadSuccess(); yield break; }
		protected override void DoUnload() {}
	}

	private readonly GameServer m_server = new GameServer();
	private readonly string m_dataPath = Directory.CreateTempSubdirectory("server-tests").FullName;

	public ServerTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", m_dataPath);
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", m_server.Url);
		PlayerLoop.Reset();
		new GameObject("startup").AddComponent<AppServiceLoader>().LoadServices(true);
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
		foreach (var e in PlayerLoop.Errors) Console.WriteLine("LOOPERR " + e);
		Assert.True(store.IsLoaded, store.ErrorMessage);
		return store;
	}

	[Fact]
	public void StoreLoadsGoldNotesPaidPacksAndFreeSongs()
	{
		StoreModel store = LoadedStore();

		Assert.Equal(GameServer.StartGoldNotes, Service<MyGoldNotesModel>().Qty);
		Assert.Equal(new[] { "Starter Pack", "Echo Lane Hits" }, store.SongPacks.Select(p => p.PackName));
		Assert.Equal(new[] { 100, 250 }, store.SongPacks.Select(p => p.GoldNotesQty));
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

			result = PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST;
			store.PurchasePack("3002");
			RunUntil(() => result != PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST);
			Assert.Equal(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, result);
			Assert.False(store.SongPacks[1].IsOwned);
			RunUntil(() => store.SongPacks[0].Songs.All(x => x.DownloadState == DownloadState.DOWNLOADED));
			foreach (var e in PlayerLoop.Errors) Console.WriteLine("LOOPERR " + e);
			Console.WriteLine("STATES " + string.Join(",", store.SongPacks[0].Songs.Select(x => x.DownloadState)));
			Console.WriteLine("FILES " + string.Join(",", Directory.GetFiles(m_dataPath, "*", SearchOption.AllDirectories)));
			Console.WriteLine("LIB " + string.Join(",", Service<SongLibraryModel>().PlayableSongs.Select(x => x.Title + "/" + x.Id)));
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
	public void TmpDlParse()
	{
		string xml = new System.Net.Http.HttpClient().GetStringAsync(m_server.Url + "files/song/1003.xml").Result;
		var p = new DLSongDataParser();
		var song = new TWSongModel();
		Assert.True(p.ReadTo(song, new StringReader(xml)), p.Error);
		var gp = (DLSongGamePlayData)p.GamePlayData;
		Console.WriteLine("DL " + song.Title + " " + song.Id + " " + gp.BPM + " " + gp.MoveDefinitions.Length + " " + gp.MoveDefinitions[0].Gestures[0].GestureType + " " + gp.Choreography.MoveTimelines[0].Moves[0].MoveItrs + " len " + p.SongLength);
		LL2ReadOnlySong ll2;
		Assert.True(LL2ReadOnlySong.SongObjectMapper.TryParse(new StringReader(xml), out ll2));
		ll2.Difficulty = DifficultyLevel.Expert;
		Console.WriteLine("LL2 " + ll2.Title + " " + ll2.SongId + " " + ll2.Lyrics.Length + " beats " + ll2.Beats.Length + " bpm " + ll2.Bpms[0].Value + " parts " + ll2.Lyrics[0].Parts.Length + " " + ll2.Lyrics[1].Parts[1].StartTime + " " + ll2.Lyrics[1].Position);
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
