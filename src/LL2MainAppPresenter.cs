/// <summary>
/// Starts the app. Go starts the services, loading challenges and credit boosts after the base
/// services. It then goes to asset download if assets are not loaded, otherwise to the main menu.
/// SceneForPlace maps place types to scene indices: gameplay to 2, asset download to 3, and main
/// menu, song selection, results, avatar customization, career, options and item store to 1. Any
/// other place returns NO_SCENE.
/// </summary>
public class LL2MainAppPresenter : MainAppPresenter
{
    private const int SCENE_INIT = 0;
    private const int SCENE_SONG_MGMT = 1;
    private const int SCENE_GAME_PLAY = 2;
    private const int SCENE_ASSET_DOWNLOAD = 3;
    

    #region Implementation of IPresenter
    public override void
    Go()
    {
        GoStartServices();
        
        if (!ServiceLocator.Get.GetService<AssetDownloadModel>().IsLoaded) {
            GoToPlace(AssetDownloadScreen.PLACE);
        }
        else {
            GoToPlace(MainMenuScreen.PLACE);
        }
    }

    protected override void GoStartServices()
    {
        base.GoStartServices();
        // Load the challenges
        ServiceLocator.Get.GetService<IChallengesModel>().Load();
        ServiceLocator.Get.GetService<CreditBoostModel>().Load();
    }

    #endregion

    #region implemented abstract members of AbstractMainAppPresenter
    protected override int SceneForPlace(Place place)
    {
        // NOTE: this MUST be updated when new screens are added
        if(place is MainMenuScreen) { return SCENE_SONG_MGMT; }
        else if(place is GamePlayScreen) { return SCENE_GAME_PLAY; }
        else if(place is SongSelectionScreen) { return SCENE_SONG_MGMT; }
        else if(place is SongResultsScreen) { return SCENE_SONG_MGMT; }
        else if(place is AvatarCustomizationScreen) {return SCENE_SONG_MGMT;}
        else if(place is CareerScreen) {return SCENE_SONG_MGMT;}
        else if(place is OptionsScreen) {return SCENE_SONG_MGMT;}
        else if(place is ItemStoreScreen) {return SCENE_SONG_MGMT; }
        else if(place is AssetDownloadScreen) { return SCENE_ASSET_DOWNLOAD; }

        return NO_SCENE;
    }
    #endregion
}
