/*
 * Holds inspector-assigned placements for the pause menu's buttons and labels, along with the exit
 * confirmation popup prefab. Each property returns the managed UI object of its placement.
 */
using UnityEngine;

public class LL2PauseMenuView : MBView
{
	public ModalAlertPopupView 	GameExitConfirmationPopupPrefab 	{ get { return	m_gameExitConfirmationPopupPrefab; }}
	public SpriteText			HeaderLabel							{ get { return  m_headerLabel.ManagedObject; }}
	public SpriteText			SongAndArtistHeaderLabel			{ get { return  m_songAndArtistHeaderLabel.ManagedObject; }}
	public UIButton 			ResumeButton 						{ get { return	m_resumeButton.ManagedObject; }}
	public UIButton 			VolumeButton 						{ get { return	m_volumeButton.ManagedObject; }}
	public UIButton 			RestartButton 						{ get { return	m_restartButton.ManagedObject; }}
	public UIButton 			ExitButton 							{ get { return	m_exitButton.ManagedObject; }}
	public UIButton 			MoreGamesButton 					{ get { return	m_moreGamesButton.ManagedObject; }}
	
	public LLButtonPlacement	m_resumeButton;
	public LLButtonPlacement	m_volumeButton;
	public LLButtonPlacement	m_restartButton;
	public LLButtonPlacement	m_moreGamesButton;
	public LLButtonPlacement	m_exitButton;
	
	public ModalAlertPopupView 	m_gameExitConfirmationPopupPrefab;
	
	public LLLabelPlacement		m_headerLabel;
	public LLLabelPlacement		m_songAndArtistHeaderLabel;
	
	/// <summary>
	/// Returns at once, so this view's Reset does nothing.
	/// </summary>
	public override void Reset()
	{
		return;
	}
}
