/*
 * Drives the pause menu from the shared LL2GamePlayModel. Go fills the localized labels and the
 * song header, moves the exit button into the more-games slot and hides the menu. Model events
 * show the menu on pause and hide it on resume or restart, and inactivity opens the still-there
 * alert. The resume button and the still-here notification both call Model.Resume, whose Resumed
 * event then hides the menu.
 */
using System;
using UnityEngine;

public class LL2PauseMenuPresenter : MBGenericViewComponentPresenter<LL2GamePlayModel,LL2PauseMenuView>
{
	public ExitConfirmationAlertPresenter m_exitConfirmationAlertPresenter;
	public AreYouStillThereAlert m_areYouThereStillAlertPresenter;
	public VolumeControlsPresenter m_volumeControlsPresenter;
	
	private ModalAlertPopupView m_exitConfirmationPopup;
	
	private static string LS_HEADER = "PSTitle"; 		//Pause Screen - Title
	private static string LS_BTN_RESUME	= "PSResume"; 	//Resume play button on pause screen
	private static string LS_BTN_EXIT = "PSExit"; 		//Exit button on pause screen
	private static string LS_BTN_VOLUME = "PSVolume"; 	//Adjust volume button on pause screen
	private static string LS_BTN_MORE_GAMES	= "PSMoreGames";	//More games button on pause screen
	
	public override LL2GamePlayModel Model
	{
		get
		{
			return ServiceLocator.Get.GetService<LL2GamePlayModel>();
		}
	}
	
	public override void Go()
	{
		// The song is read without a null check, so the model's song must be set before Go.
		SongModel curSong = Model.Song;
		
		m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
		m_view.SongAndArtistHeaderLabel.Text = curSong.Title + " - " + curSong.Artist;
		m_view.ResumeButton.Text = LStr.Get(LS_BTN_RESUME);
		m_view.VolumeButton.Text = LStr.Get(LS_BTN_VOLUME);
		m_view.ExitButton.Text = LStr.Get(LS_BTN_EXIT);
		
		// The exit button takes the more-games button's place, and that button is then hidden.
		m_view.ExitButton.transform.position = m_view.MoreGamesButton.transform.position;
		m_view.MoreGamesButton.Hide(true);
		
		// The menu starts hidden until the model raises Paused.
		DisplayPauseMenu(false);
	}
	
	public override void Bind()
	{
		Model.Paused += OnPaused;
		Model.Resumed += OnResumed;
		Model.Restarted += OnRestarted;		
		Model.PausedForInactivity += OnPausedForInactivity;
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.RESUME_GAME_STILL_HERE, this.OnResumeButtonEvent);
		m_view.ResumeButton.SetValueChangedDelegate(OnResumeButtonClicked);
		m_view.VolumeButton.SetValueChangedDelegate(OnVolumeClicked);
		m_view.ExitButton.SetValueChangedDelegate(OnExitClicked);
	}

	public override void Unbind()
	{
		Model.Paused -= OnPaused;
		Model.Resumed -= OnResumed;
		Model.Restarted -= OnRestarted;
		Model.PausedForInactivity -= OnPausedForInactivity;
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.RESUME_GAME_STILL_HERE, this.OnResumeButtonEvent);
		
		m_exitConfirmationAlertPresenter.Close();
		m_volumeControlsPresenter.Close();
		m_areYouThereStillAlertPresenter.Close();

		m_view.ResumeButton.SetValueChangedDelegate(null);

		m_view.ExitButton.SetValueChangedDelegate(null);
	}
	
	private void OnPausedForInactivity(object sender, System.EventArgs args)
	{
		m_areYouThereStillAlertPresenter.Open();
	}
	
	private void OnPaused(object sender, System.EventArgs args)
	{
		DisplayPauseMenu(true);
	}
	
	private void OnResumed(object sender, System.EventArgs args)
	{
		DisplayPauseMenu(false);
	}

	private void OnRestarted(object sender, System.EventArgs args)
	{
		DisplayPauseMenu(false);
	}
	
	private void DisplayPauseMenu(bool tf)
	{
		if(tf)
		{
			m_view.gameObject.SetActiveRecursively(true);
		}
		else
		{
			// Hiding also closes the exit, volume and still-there popups, so none of them outlasts
			// a resume or restart.
			m_view.gameObject.SetActiveRecursively(false);
			m_exitConfirmationAlertPresenter.Close();
			m_volumeControlsPresenter.Close();
			m_areYouThereStillAlertPresenter.Close();
		}
	}
	
	private void OnResumeButtonEvent(Notification n)
	{
		Model.Resume();
	}
	
	private void OnResumeButtonClicked(IUIObject o)
	{
		Model.Resume();
	}
	
	private void OnExitClicked(IUIObject o)
	{
		m_exitConfirmationAlertPresenter.Open();
	}
	
	private void OnVolumeClicked(IUIObject o)
	{
		m_volumeControlsPresenter.Open();
	}
	
	private void OnMoreGamesButtonClicked(IUIObject o)
	{
		ServiceLocator.Get.GetService<PlayHavenService>().MoreGames();
	}
}
