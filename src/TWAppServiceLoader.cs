/// <summary>
/// App-level loader of both games: registers the services that both ask for (server models and
/// services, store, currencies, handle, leaderboard, purchases, facades) before each game's own.
/// </summary>
public abstract class TWAppServiceLoader : ServiceLoader
{
	/// <summary>
	/// Each line below builds one factory registration and hands it to this loader; the first type
	/// argument is the service type callers ask for, and the second is the class that serves it.
	/// </summary>
	protected override void DoSetFactoryServiceRegistrations()
	{
		// The base registrations run first. If registering a type twice keeps the later entry, as
		// ServiceLocator.SetRegistration does, then a type registered both there and below ends up
		// with the entry made here.
		base.DoSetFactoryServiceRegistrations();

		// App
		new FactoryServiceRegistration<MainAppModel, MainAppModel>().SetServiceRegistration(this);
		// Where both type arguments name the same class, callers ask GetService for that concrete
		// class itself.
		new FactoryServiceRegistration<ViewChartsModel, ViewChartsModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<AssetDownloadModel, FakeAssetDownloadModel>().SetServiceRegistration(this);
		// SongMgmtAppPresenter pushes the place being left onto this history. Its back button pops
		// from it and goes to the default place when the list is empty and PopPlace answers null.
		new FactoryServiceRegistration<PlaceHistoryModel, SimplePlaceHistoryModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<VersionService, AssemblyVersionService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<VolumeModel, PlayerPrefsVolumeModel>().SetServiceRegistration(this);

		// TWRequestBuilder.Execute reads ServiceUrl from this on every request and appends the
		// action name and query directly to it. The address therefore needs its trailing slash, as
		// the default has.
		new FactoryServiceRegistration<TWServiceConfig, SettingsTWServiceConfig>().SetServiceRegistration(this);

		// Store and downloads
		new FactoryServiceRegistration<StoreModel, TWStoreModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<PaidStoreModel, TWPaidStoreModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<FreeStoreModel, TWFreeStoreModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<StoreService, TWStoreService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<DownloadModel, TWDownloadModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<DownloadService, TWDownloadService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<SongSamplePlayerModel, TWSongSamplePlayerModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<SongCreditsModel, TWSongCreditsModel>().SetServiceRegistration(this);

		// Currencies and purchases
		new FactoryServiceRegistration<MyGoldNotesModel, TWMyGoldNotesModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<GoldNoteStoreService, GoldNoteStoreService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<CreditBoostModel, TWCreditBoostModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<PurchaseService, StubPurchaseService>().SetServiceRegistration(this);

		// Handle, scores and leaderboard
		new FactoryServiceRegistration<HandleModel, TWHandleModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<HandleService, TWHandleService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<CheckHandleModel, TWCheckHandleModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<CheckHandleService, CheckHandleService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<HandleSelectionModel, TWHandleSelectionModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<SongResultsModel, LLSongResultsModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<ScoreSubmissionService, ScoreSubmissionService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<LeaderBoardModel, TWLeaderBoardModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<LeaderBoardService, LeaderBoardService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<LeaderBoardSongSelectionModel, LeaderBoardSongSelectionModel>().SetServiceRegistration(this);

		// Account, network and location
		new FactoryServiceRegistration<RecentLocationsModel, FSRecentLocationsModel>().SetServiceRegistration(this);
		// TWTransferAccountModel sends this model's UUID with every export and import request.
		new FactoryServiceRegistration<AccountModel, FSAccountModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<TransferAccountModel, TWTransferAccountModel>().SetServiceRegistration(this);
		// TWNetworkAccessModel's recheck asks the locator for the TWServiceHealthCheckModel
		// registered next. If that type were left out, GetService would look for a scene object of
		// that type instead.
		new FactoryServiceRegistration<NetworkAccessModel, TWNetworkAccessModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<TWServiceHealthCheckModel, PingTWServiceHealthCheckModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<CurrentLocationModel, FSCurrentLocationModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<GPSLocationModel, StubGPSLocationModel>().SetServiceRegistration(this);
		new FactoryServiceRegistration<GuessedLocationModel, StubGuessedLocationModel>().SetServiceRegistration(this);

		// Platform
		new FactoryServiceRegistration<EmailService, AndroidEmailService>().SetServiceRegistration(this);
		// This method binds all five platform services to Android implementations, for both games.
		new FactoryServiceRegistration<TapjoyFacade, NativeAndroidTapjoyFacade>().SetServiceRegistration(this);
		new FactoryServiceRegistration<LocalyticsFacade, NativeAndroidLocalyticsFacade>().SetServiceRegistration(this);
		new FactoryServiceRegistration<MopubService, AndroidMopubService>().SetServiceRegistration(this);
		new FactoryServiceRegistration<PlayHavenService, NativeAndroidPlayHavenFacade>().SetServiceRegistration(this);
	}
}
