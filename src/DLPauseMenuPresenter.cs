/*
 * Drives the in-game pause menu from the game play model's pause, resume and restart events.
 * Pausing activates the menu view. Resuming or restarting deactivates it and closes the exit
 * confirmation, volume and still-there alerts. Go fills the labels, moves the exit button and
 * starts with the menu hidden. The buttons call the model or open an alert, so visibility follows
 * the model's events rather than the clicks.
 */
using System;
using LL;

public class DLPauseMenuPresenter : MBGenericViewComponentPresenter<DLGamePlayModel, DLPauseMenuView>
{    
	//
	// params
	//
	
	public ExitConfirmationAlertPresenter m_exitConfirmationAlertPresenter;  
	public AreYouStillThereAlert m_areYouThereStillAlertPresenter; 
    public VolumeControlsPresenter m_volumeControlsPresenter;	
    
    private ModalAlertPopupView m_exitConfirmationPopup;

	//
	// localized strings
	//

    private static string LS_HEADER = "PSTitle";        
    private static string LS_BTN_RESUME = "PSResume";
    private static string LS_BTN_EXIT = "PSExit";
    private static string LS_BTN_RESTART = "PSRestart";
    private static string LS_BTN_VOLUME = "PSVolume";
    private static string LS_BTN_MORE_GAMES = "PSMoreGames";

    public override void Go()
	{
        SongModel songModel = Model.Song;

		// setup labels
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
		// The title and artist are joined with a spaced dash, so a title "Title" and an artist
		// "Artist" become "Title - Artist".
		m_view.SongAndArtistHeaderLabel.Text = songModel.Title + " - " + songModel.Artist;
		m_view.ResumeButton.Text = LStr.Get(LS_BTN_RESUME);
		m_view.RestartButton.Text = LStr.Get(LS_BTN_RESTART);		
		m_view.VolumeButton.Text = LStr.Get(LS_BTN_VOLUME);
		m_view.ExitButton.Text = LStr.Get(LS_BTN_EXIT);

        // move exit button down
		m_view.ExitButton.transform.position = m_view.MoreGamesButton.transform.position;
		// The exit button has just taken the More Games button's whole position, x included,
		// unlike the main menu, which keeps the exit button's own x. The More Games button is then
		// hidden and never wired.
		m_view.MoreGamesButton.Hide(true);

        // The menu starts hidden until the model raises Paused.
        DisplayPauseMenu(false);
	}

    public override void Bind()
    {   
		Model.Paused += OnPaused;
		Model.Resumed += OnResumed;
		Model.Restarted += OnRestarted;

		// setup callbacks
        m_view.ResumeButton.SetValueChangedDelegate(OnResumeButtonClicked);
        m_view.RestartButton.SetValueChangedDelegate(OnRestartButtonClicked);
		m_view.VolumeButton.SetValueChangedDelegate(OnVolumeClicked);
        m_view.ExitButton.SetValueChangedDelegate(OnExitClicked);
    }
	
	public override void Unbind()
	{
		Model.Paused -= OnPaused;
		Model.Resumed -= OnResumed;
		Model.Restarted -= OnRestarted;
		
		// The alerts are closed on unbind so that none stays open once the menu stops listening to
		// the model.
		m_exitConfirmationAlertPresenter.Close();
		m_volumeControlsPresenter.Close();
		m_areYouThereStillAlertPresenter.Close();
		
		// cleanup callbacks
		m_view.ResumeButton.SetValueChangedDelegate(null);
		m_view.RestartButton.SetValueChangedDelegate(null);
		m_view.ExitButton.SetValueChangedDelegate(null);
	}
	
	private void OnPaused(object sender, EventArgs args)
	{
		DisplayPauseMenu(true);
	}
	
	private void OnResumed(object sender, EventArgs args)
	{
		DisplayPauseMenu(false);
	}
	
	private void OnRestarted(object sender, EventArgs args)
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
            m_view.gameObject.SetActiveRecursively(false);
			// Hiding the menu also closes every alert it can open, so no alert is left on screen
			// without its menu.
			m_exitConfirmationAlertPresenter.Close();
			m_volumeControlsPresenter.Close();
			m_areYouThereStillAlertPresenter.Close();
        }
	}
	
	private void OnResumeButtonClicked(IUIObject o)
	{	
		// This only asks the model to resume; the menu hides when the model raises Resumed.
		Model.Resume();		
	}
	
	private void OnRestartButtonClicked(IUIObject o)
	{
		Model.Restart();		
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
