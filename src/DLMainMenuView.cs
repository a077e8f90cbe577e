/*
 * Holds the main menu's six button placements and exposes the UIButton each one manages, so the
 * presenter never touches the placements. Release runs the base release first and then deletes
 * every placement.
 */
using LL;

public class DLMainMenuView : SongMgmtScreenViewBase 
{
    //
    // manages objects
    //

    public LLButtonPlacement m_quickPlayButton;
	public LLButtonPlacement m_songsButton;
    public LLButtonPlacement m_clothesButton;
	public LLButtonPlacement m_optionsButton;
	public LLButtonPlacement m_moreGamesButton;	
    public LLButtonPlacement m_exitButton;
    
	/// <summary>
	/// Each accessor reads the placement's ManagedObject on every call, so the placement field must
	/// be assigned before the presenter uses it.
	/// </summary>
	public UIButton ClothesButton
	{
		get { return m_clothesButton.ManagedObject; }
	}

	public UIButton SongsButton
	{
		get { return m_songsButton.ManagedObject; }
	}
	
	public UIButton QuickPlayButton
	{
		get { return m_quickPlayButton.ManagedObject; }
	}
	
	public UIButton OptionsButton
	{
		get { return m_optionsButton.ManagedObject; }
	}

	public UIButton MoreGamesButton
	{
		get { return m_moreGamesButton.ManagedObject; }
	}
	
	public UIButton ExitButton
	{
		get { return m_exitButton.ManagedObject; }
	}

	public override void Release()
	{
		base.Release();
		
		m_quickPlayButton.Delete();
        m_songsButton.Delete();
        m_clothesButton.Delete();
        m_optionsButton.Delete();
		m_moreGamesButton.Delete();
		m_exitButton.Delete();
	}    
}
