/// <summary>
/// PlaceController of the DL song-management scene, which opens on the main menu.
/// </summary>
public class DLSongMgmtAppPresenter : SongMgmtAppPresenter
{
	protected override Place DefaultPlace
	{
		get { return MainMenuScreen.PLACE; }
	}
}
