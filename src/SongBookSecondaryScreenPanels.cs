/// <summary>
/// Panel indexes of the secondary screens in the ScreenMenuManager.
/// </summary>
public enum SongBookSecondaryScreenPanels
{
	CHALLENGES = ScreenMenuManager.PANEL_MULTIPLAYER_CHALLENGES,
	OPTIONS = ScreenMenuManager.PANEL_OPTIONS,
	STORYPACK_DETAIL = ScreenMenuManager.PANEL_PACK_DETAILS
}
