/*
 * Registers this application's service implementations after the base loader's own: the gameplay
 * model, song data parsing, localization string files, ad, store and silver-star models and device
 * product info. It then passes keys to the static Android ad, offer and analytics facades.
 */
using UnityEngine; 
using mygame; 
 
/// <summary> 
/// Service Loader for Down Low. Provide functionality specific to Down Low 
/// </summary> 
public class DLServiceLoader : TWAppServiceLoader { 
     
    #region Abstract ServiceLoader Impl 
     
    protected override void DoSetFactoryServiceRegistrations () { 
        base.DoSetFactoryServiceRegistrations (); 

        // model 
        new FactoryServiceRegistration<MySilverStarsModel, TWMySilverStarsModel>().SetServiceRegistration(this);
        new FactoryServiceRegistration<ItemStoreService, TWItemStoreService>().SetServiceRegistration(this);
        // DLAppGamePlayModelImpl implements both gameplay interfaces; the proxy registration maps
        // DLAppGamePlayModel onto this GamePlayModel registration.
        new FactoryServiceRegistration<GamePlayModel, DLAppGamePlayModelImpl> ().SetServiceRegistration (this); 
        new ProxyServiceRegistration<DLAppGamePlayModel, GamePlayModel>().SetServiceRegistration(this); 
         
        // song parsing 
        new FactoryServiceRegistration<SongDataParserFactory, DLSongDataParserFactory> ().SetServiceRegistration (this); 
        // These are the factory and format through which DLSongDataParser and DLSongGamePlayData
        // are created and read.
        new FactoryServiceRegistration<SongGamePlayDataFormat, DLSongGamePlayDataFormat> ().SetServiceRegistration (this); 
         
        // localization 
        new StringFilesLocalizationServiceRegistration ().SetStringFileResourcePaths (new string[] {"Localization/Strings","DL/Localization/Strings"}).SetServiceRegistration (this); 
         
        new FactoryServiceRegistration<AdManager, NoActionAdManager>().SetServiceRegistration(this);
        new FactoryServiceRegistration<MySilverStarsModel, TWMySilverStarsModel>().SetServiceRegistration(this);

        new FactoryServiceRegistration<AdManagerModel, TWAdManagerModel>().SetServiceRegistration(this); 
         
        new DeviceProductInfoServiceRegistration()
            .SetProductName(new [] {"Dance Legend"})
            .SetServiceRegistration(this);
        
        // The keys are set on static facades while registrations are made, not when a service is
        // resolved.
        NativeAndroidTapjoyFacade.SetTapJoyKeys("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");  
        
        AndroidMopubService.SetAPID("YOUR_MOPUB_AD_UNIT_ID"); 
        NativeAndroidLocalyticsFacade.SetLocalyticsKey("YOUR_LOCALYTICS_APP_KEY");
    } 
     
    #endregion 
} 
