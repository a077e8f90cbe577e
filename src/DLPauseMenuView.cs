/*
 * Holds the pause menu's button and label placements plus the exit confirmation popup prefab. It
 * exposes the managed objects that the pause menu presenter labels, moves, hides and wires.
 */
using LL;
using UnityEngine;

public class DLPauseMenuView : MBView
{
    //
    // manages
    //
    
    public LLButtonPlacement m_resumeButton;    
    public LLButtonPlacement m_volumeButton;
    public LLButtonPlacement m_restartButton;
	public LLButtonPlacement m_moreGamesButton;	
    public LLButtonPlacement m_exitButton;
    
	/// <summary>
	/// Stored as a prefab reference; its accessor returns it as is without instantiating anything.
	/// </summary>
	public ModalAlertPopupView m_gameExitConfirmationPopupPrefab;	
	public LLLabelPlacement m_headerLabel;
	public LLLabelPlacement m_songAndArtistHeaderLabel;

    //
    // accessors
    //
	public ModalAlertPopupView GameExitConfirmationPopupPrefab
	{
		get { return m_gameExitConfirmationPopupPrefab; }
	}
    
    public SpriteText HeaderLabel
    {
        get { return m_headerLabel.ManagedObject; }
    }

    public SpriteText SongAndArtistHeaderLabel
    {
        get { return m_songAndArtistHeaderLabel.ManagedObject; }
    }
    
    public UIButton ResumeButton
    {
        get { return m_resumeButton.ManagedObject; }
    }

    public UIButton VolumeButton
    {
        get { return m_volumeButton.ManagedObject; }
    }
    
    public UIButton RestartButton
    {
        get { return m_restartButton.ManagedObject; }
    }

	/// <summary>
	/// Exposed so the presenter can move the exit button to this button's position and then hide
	/// it.
	/// </summary>
	public UIButton MoreGamesButton
	{
		get { return m_moreGamesButton.ManagedObject; }
	}

    public UIButton ExitButton
    {
        get { return m_exitButton.ManagedObject; }
    }

    //
    // overrides for MBView
    //
    
    public override void Reset()
    {
    }
}
