/*
 * Runs the server-backed models directly, with no screens built: the store's packs and songs, a
 * pack purchase first through the store model and then through the purchase dialog sequence, and a
 * score submission followed by a leader board load. The constructor starts the LL2 services for
 * every test, and each step waits on the player loop with RunUntil or RunToEnd before its
 * assertions read the models.
 */
using System.Linq;
using Server;
using Xunit;

/// <summary>
/// The server models and requests against the game server stand-in, through the app's services and
/// the engine's player loop.
/// </summary>
public class ServerTests : SceneKit
{
	/// <summary>
	/// The first scene's services and the song library of the song management scene.
	/// </summary>
	public ServerTests()
	{
		StartServices<LL2ServiceLoader>();
	}

	[Fact]
	public void StoreLoadsGoldNotesPaidPacksAndFreeSongs()
	{
		StoreModel store = LoadedStore();

		Assert.Equal(0, Service<MyGoldNotesModel>().Qty);
		Assert.Equal(new[] { "Starter Pack", "Echo Lane Hits", "Free Picks" }, store.SongPacks.Select(p => p.PackName));
		Assert.Equal(new[] { 100, 250, 0 }, store.SongPacks.Select(p => p.GoldNotesQty));
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, store.SongPacks[0].Songs.Select(s => s.Title));
		Assert.False(store.SongPacks[0].IsOwned);
		Assert.Equal(new[] { "Open Road", "Open Air" }, store.FreeSongs.Select(s => s.Title));
	}

	/// <summary>
	/// The server decides: a purchase it refuses, the client's balance being out of date, opens the
	/// failure alert.
	/// </summary>
	[Fact]
	public void PackPurchaseSpendsGoldNotesAndOwnsThePackOnlyWhenAffordable()
	{
		GoldNotes(350);
		StoreModel store = LoadedStore();
		PurchaseNotifications[] results = { PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS, PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE };
		// Pack 3001 is the Starter Pack at 100 gold notes, so 350 − 100 leaves the 250 checked
		// next. The ?. turns a missing outcome into null, which fails the equality instead of
		// throwing.
		Assert.Equal(PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS, Outcome(() => store.PurchasePack("3001"), results)?.Item1);
		Assert.Equal(250, Service<MyGoldNotesModel>().Qty);
		Assert.True(store.SongPacks[0].IsOwned);
		Assert.Equal(new[] { "1001", "1002" }, store.StoreLibrarySongs.Select(s => s.Id));
		RunUntil(() => store.SongPacks[0].Songs.All(s => s.DownloadState == DownloadState.DOWNLOADED));
		Assert.Equal(new[] { "Morning Lights", "Second Verse" }, Service<SongLibraryModel>().PlayableSongs.Select(s => s.Title));

		// With the balance at 0, the Echo Lane Hits pack at 250 cannot be afforded, so the
		// confirmed purchase ends in the failure alert and the pack stays unowned.
		GoldNotes(0);
		PurchaseSongPackDialogSequencePresenter sequence = Purchases();
		sequence.Reset();
		sequence.Bind();
		sequence.Go();
		NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, store.SongPacks[1]);
		Tap(sequence.m_confirmationAlertPresenter.View.ConfirmButton);
		RunUntil(() => sequence.m_purchaseFailedAlertPresenter.IsOpen);
		Assert.Equal("The purchase of Echo Lane Hits failed.", sequence.m_purchaseFailedAlertPresenter.View.MessageLabel.Text);
		Assert.False(store.SongPacks[1].IsOwned);
	}

	[Fact]
	public void SubmittedScoreIsRankedOnTheLeaderBoard()
	{
		AccountModel account = Service<AccountModel>();
		ScoreSubmissionRequest submission = Service<ScoreSubmissionService>().SubmitScore(account.UUID, "1001", 1, 8000);
		RunToEnd(submission.Execute(ServiceLocator.Get));
		Assert.False(submission.IsError, submission.Error);
		// The board loaded below holds 9000, 8000, 7000 and 5000, so the submitted 8000 ranks
		// second globally. PlayerItemIndex 1 is its zero-based position in that list.
		Assert.Equal(2, submission.RegionRankForRegionType(RegionType.GLOBAL).Rank);

		LeaderBoardModel board = Service<LeaderBoardModel>();
		board.Song = new TWSongModel { Id = "1001" };
		board.DifficultyLevel = new DifficultyLevelModel(1, true, 0, 0);
		board.Load();
		// Waiting on IsError as well lets a failed load end the wait, and the next assertion then
		// prints ErrorMessage.
		RunUntil(() => board.IsLoaded || board.IsError);

		Assert.True(board.IsLoaded, board.ErrorMessage);
		Assert.Equal(new[] { 9000, 8000, 7000, 5000 }, board.Scores.Select(s => s.Score));
		Assert.Equal(new[] { 1, 2, 3, 4 }, board.Scores.Select(s => s.Rank));
		Assert.Equal("Ana", board.Scores[0].PlayerName);
		Assert.Equal(1, board.PlayerItemIndex);
	}
}
