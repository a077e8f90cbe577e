using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared screen parts (thumbnail, stars, player-info bars) on the LL2 services and the game
/// server stand-in.
/// </summary>
public class ScreenPartsTests : IDisposable
{
	class Strings : LocalizationService
	{
		public string GetString(string tag) { return tag; }
	}

	private readonly GameServer m_server = new GameServer();
	private readonly string m_dataPath = Directory.CreateTempSubdirectory("parts-tests").FullName;

	public ScreenPartsTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", m_dataPath);
		Environment.SetEnvironmentVariable("TW_SERVICE_URL", m_server.Url);
		PlayerLoop.Reset();
		new GameObject("startup").AddComponent<LL2ServiceLoader>().LoadServices(true);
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

	private static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			PlayerLoop.Step();
			Thread.Sleep(1);
		}
	}

	private static SongModel FreeSong()
	{
		StoreModel store = Service<StoreModel>();
		store.Load();
		RunUntil(() => store.IsLoaded || store.IsError);
		return store.FreeSongs[0];
	}

	private static SongThumbnailPresenter Thumbnail()
	{
		GameObject go = new GameObject("thumbnail");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ClippableMeshView>();
		return go.AddComponent<SongThumbnailPresenter>();
	}

	private static T Bar<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		PlayerInfoView view = go.AddComponent<PlayerInfoView>();
		view.m_titleLabel = new GameObject("title").AddComponent<SpriteText>();
		view.m_goldNotesLabel = new GameObject("gold notes").AddComponent<SpriteText>();
		view.m_silverStarsLabel = new GameObject("silver stars").AddComponent<SpriteText>();
		return go.AddComponent<T>();
	}

	private static TWSErrorAlertPopupPresenter Alert()
	{
		GameObject go = new GameObject("alert");
		MBModalAlertPopupView view = go.AddComponent<MBModalAlertPopupView>();
		view.m_headerLabel = go.AddComponent<SpriteText>();
		view.m_messageLabel = new GameObject("message").AddComponent<SpriteText>();
		view.m_confirmButton = go.AddComponent<UIButton>();
		view.m_cancelButton = new GameObject("cancel").AddComponent<UIButton>();
		return go.AddComponent<TWSErrorAlertPopupPresenter>();
	}

	[Fact]
	public void ThumbnailShowsTheSongsDownloadedArt()
	{
		SongModel song = FreeSong();
		SongThumbnailPresenter thumbnail = Thumbnail();
		thumbnail.GoWith(song);
		Assert.False(thumbnail.View.renderer.enabled);

		RunUntil(() => thumbnail.View.renderer.enabled);
		Assert.NotNull(song.AlbumThumbnail);
		Assert.Same(song.AlbumThumbnail, thumbnail.View.renderer.material.mainTexture);
	}

	/// <summary>
	/// Cells go with their song again without Unbind; once unbound, art arriving later is not shown.
	/// </summary>
	[Fact]
	public void UnboundThumbnailIgnoresArtArrivingLater()
	{
		SongModel song = FreeSong();
		SongThumbnailPresenter thumbnail = Thumbnail();
		thumbnail.GoWith(song);
		thumbnail.GoWith(song);
		thumbnail.Unbind();

		RunUntil(() => song.IsThumbnailLoaded);
		PlayerLoop.Step();
		Assert.True(song.IsThumbnailLoaded);
		Assert.False(thumbnail.View.renderer.enabled);
	}

	/// <summary>
	/// As the results screen does: the stars presenter is bound before it has a score.
	/// </summary>
	[Fact]
	public void ResultsViewShowsTheScoresStars()
	{
		GameObject screen = new GameObject("results");
		SongResultsView view = screen.AddComponent<SongResultsView>();
		GoldStarView star = new GameObject("star").AddComponent<GoldStarView>();
		view.m_stars = Enumerable.Range(0, 3).Select(i => new GameObject("slot").AddComponent<GoldStarViewPlacement>()).ToArray();
		foreach (GoldStarViewPlacement slot in view.m_stars)
		{
			slot.m_prefab = star;
		}
		SongStarsPresenter stars = screen.AddComponent<SongStarsPresenter>();

		stars.Reset();
		stars.Bind();
		stars.DisplayStars(new LL2GamePlayScoreModel { Stars = 2 });

		Assert.Equal(new[] { false, false, true }, view.m_stars.Select(s => s.ManagedObject.IsHidden()));
	}

	[Fact]
	public void PlayerInfoBarsShowTheLoadedBalances()
	{
		MySilverStarsModel silverStars = Service<MySilverStarsModel>();
		silverStars.AddQty(30);
		RunUntil(() => silverStars.Qty == 30);
		silverStars.Unload();

		LL2PlayerInfoModel info = Service<LL2PlayerInfoModel>();
		info.ScreenTitle = "Store";
		LL2PlayerInfoPresenter ll2Bar = Bar<LL2PlayerInfoPresenter>();
		DLPlayerInfoPresenter dlBar = Bar<DLPlayerInfoPresenter>();
		ll2Bar.GoWith(info);
		dlBar.GoWith(NoModel.INSTANCE);
		RunUntil(() => info.IsLoaded);

		foreach (PlayerInfoView view in new[] { ll2Bar.View, dlBar.View })
		{
			Assert.Equal(GameServer.StartGoldNotes.ToString(), view.m_goldNotesLabel.Text);
			Assert.Equal("30", view.m_silverStarsLabel.Text);
		}
		Assert.Equal("Store", ll2Bar.View.TitleLabel.Text);
	}

	/// <summary>
	/// A drop opens the bar's alert and Unbind closes it; a bar set to report while the server is
	/// already unreachable leaves that to its screen.
	/// </summary>
	[Fact]
	public void PlayerInfoBarReportsOnlyADropOfTheServer()
	{
		new FactoryServiceRegistration<LocalizationService, Strings>().RegisterService(ServiceLocator.Get);
		m_server.Dispose();
		LL2PlayerInfoPresenter bar = Bar<LL2PlayerInfoPresenter>();
		bar.m_internetDropAlert = Alert();
		bar.GoWith(Service<LL2PlayerInfoModel>());
		bar.ReportInternetDrops = true;
		RunUntil(() => bar.m_internetDropAlert.IsOpen);
		Assert.True(bar.m_internetDropAlert.IsOpen);
		bar.Unbind();
		Assert.False(bar.m_internetDropAlert.IsOpen);

		NetworkAccessModel network = Service<NetworkAccessModel>();
		bar.GoWith(Service<LL2PlayerInfoModel>());
		bar.ReportInternetDrops = true;
		int failedChecks = 0;
		network.LoadFailed += (sender, args) => failedChecks++;
		PlayerLoop.Run(301); // past the network model's 10 s between checks
		network.CheckAndUpdateLLServerReachability();
		RunUntil(() => failedChecks > 0);
		Assert.True(failedChecks > 0);
		Assert.False(bar.m_internetDropAlert.IsOpen);
	}
}
