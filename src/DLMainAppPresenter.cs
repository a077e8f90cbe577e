/// <summary>
/// Entry presenter of DL: starts services, opens the main menu, and maps places to scene indexes.
/// </summary>
public class DLMainAppPresenter : MainAppPresenter
{
    /// <summary>
    /// Scene indexes; they must match the scene build order, after the start scene 0.
    /// </summary>
    private const int SCENE_SONG_MGMT = 1;
    private const int SCENE_GAME_PLAY = 2;

    public override void
    Go()
    {
        GoStartServices();
        GoToPlace(MainMenuScreen.PLACE);
    }

    /// <summary>
    /// Places of the song management scene that are reached from another scene; any place not
    /// listed gives NO_SCENE and goes to the active scene.
    /// </summary>
    protected override int SceneForPlace(Place place)
    {
        if(place is MainMenuScreen) { return SCENE_SONG_MGMT; }
        else if(place is SongSelectionScreen) { return SCENE_SONG_MGMT; }
        else if(place is SongResultsScreen) { return SCENE_SONG_MGMT; }
        else if(place is GamePlayScreen) { return SCENE_GAME_PLAY; }

        return NO_SCENE;
    }
}
