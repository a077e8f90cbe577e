/*
 * Registers this game's concrete services after the base registrations. These cover song parsing
 * and gameplay types, the store, localization string files, challenges, player info, ads, song
 * results, credit boost and device product info. It then hands keys to three native SDK facades.
 * Factory registrations pair a service type with the class built for it, and proxy registrations
 * pair one service type with another.
 */
using LitJson;

public class LL2ServiceLoader : TWAppServiceLoader {
	protected override void DoSetFactoryServiceRegistrations () {
		// The base registrations run first, before the ones added here.
		base.DoSetFactoryServiceRegistrations();
		
		// Song
		new FactoryServiceRegistration<GamePlayModel, LL2XmlSongGamePlayModel>().SetServiceRegistration( this );
		new ProxyServiceRegistration<LL2GamePlayModel, GamePlayModel>().SetServiceRegistration( this );
		new FactoryServiceRegistration<SongDataParserFactory, LL2SongDataParserFactory>().SetServiceRegistration( this );
		new FactoryServiceRegistration<SongGamePlayDataFormat, LL2SongGamePlayDataFormat>().SetServiceRegistration( this );
		
		// Store
		new FactoryServiceRegistration<ItemStoreService, TWItemStoreService>(){}.SetServiceRegistration( this );
		
		// Localization
		new StringFilesLocalizationServiceRegistration().SetStringFileResourcePaths( new [] { "LL2/Localization/Strings" } ).SetServiceRegistration( this );
		
		//challenges
		new FactoryServiceRegistration<IChallengesModel, FakeChallengesModel>().SetServiceRegistration( this );
		
		//mysilver stars
		new FactoryServiceRegistration<MySilverStarsModel, TWMySilverStarsModel>().SetServiceRegistration( this );
		// Registered as its own implementation type, as LL2SongResultsModel is below.
		new FactoryServiceRegistration<LL2PlayerInfoModel, LL2PlayerInfoModel>().SetServiceRegistration( this );
		
		new FactoryServiceRegistration<AdManagerModel, TWAdManagerModel>().SetServiceRegistration( this );
		new FactoryServiceRegistration<AdManager, LL2AdManager>().SetServiceRegistration( this );
		
		new FactoryServiceRegistration<LL2SongResultsModel, LL2SongResultsModel>().SetServiceRegistration( this );
		new ProxyServiceRegistration<SongResultsModel, LL2SongResultsModel>().SetServiceRegistration( this );
		
		new DeviceProductInfoServiceRegistration().SetProductName( new []{ "Lyric Legend 2" } ).SetServiceRegistration( this );

		new FactoryServiceRegistration<CreditBoostModel, TWCreditBoostModel>().SetServiceRegistration( this );
		
		// These keys go to static native facades and are not registered as services.
		NativeAndroidTapjoyFacade.SetTapJoyKeys("TAPJOY_APP_ID", "TAPJOY_SECRET_KEY");
		NativeAndroidLocalyticsFacade.SetLocalyticsKey( "LOCALYTICS_APP_KEY" );
		AndroidMopubService.SetAPID("MOPUB_AD_UNIT_ID");
	}
}
