using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared screen parts (thumbnail, stars, player-info bars) on the LL2 services and the game
/// server stand-in.
/// </summary>
public class ScreenPartsTests : SceneKit
{
	public ScreenPartsTests()
	{
		StartServices<LL2ServiceLoader>(false);
	}

	[Fact]
	public void ThumbnailShowsTheSongsDownloadedArt()
	{
		SongModel song = LoadedStore().FreeSongs[0];
		SongThumbnailPresenter thumbnail = Part<SongThumbnailPresenter, ClippableMeshView>();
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
		SongModel song = LoadedStore().FreeSongs[0];
		SongThumbnailPresenter thumbnail = Part<SongThumbnailPresenter, ClippableMeshView>();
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
		SongResultsView view = View<SongResultsView>();
		view.m_stars = Views<GoldStarViewPlacement>(3);
		SongStarsPresenter stars = view.gameObject.AddComponent<SongStarsPresenter>();

		stars.Reset();
		stars.Bind();
		stars.DisplayStars(new LL2GamePlayScoreModel { Stars = 2 });

		Assert.Equal(new[] { false, false, true }, view.m_stars.Select(s => s.ManagedObject.IsHidden()));
	}

	[Fact]
	public void PlayerInfoBarsShowTheLoadedBalances()
	{
		GoldNotes(70);
		MySilverStarsModel silverStars = Service<MySilverStarsModel>();
		silverStars.AddQty(30);
		RunUntil(() => silverStars.Qty == 30);
		silverStars.Unload();

		LL2PlayerInfoModel info = Service<LL2PlayerInfoModel>();
		info.ScreenTitle = "Store";
		LL2PlayerInfoPresenter ll2Bar = Part<LL2PlayerInfoPresenter, PlayerInfoView>();
		DLPlayerInfoPresenter dlBar = Part<DLPlayerInfoPresenter, PlayerInfoView>();
		ll2Bar.GoWith(info);
		dlBar.GoWith(NoModel.INSTANCE);
		RunUntil(() => info.IsLoaded);

		foreach (PlayerInfoView view in new[] { ll2Bar.View, dlBar.View })
		{
			Assert.Equal("70", view.m_goldNotesLabel.Text);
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
		LL2PlayerInfoPresenter bar = PlayerInfoBar();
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
		Frames(301); // past the network model's 10 s between checks
		network.CheckAndUpdateLLServerReachability();
		RunUntil(() => failedChecks > 0);
		Assert.True(failedChecks > 0);
		Assert.False(bar.m_internetDropAlert.IsOpen);
	}
}
