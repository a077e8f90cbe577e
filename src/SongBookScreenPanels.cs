/// <summary>
/// Panel index of the main menu in the ScreenMenuManager.
/// </summary>
public enum SongBookScreenPanels
{
	MENU = ScreenMenuManager.PANEL_MAIN_MENU
}
