/*
 * Connects the gameplay screen to the shared LL2GamePlayModel. Bind subscribes to model events and
 * bus notifications, and Unbind removes them, unbinds the pause menu and cleans up the model. Go
 * hands the scene GameModel to the model, which TogglePause relies on. The pause button and app
 * pause call TogglePause only when the scene is not already paused and no post-game is showing, so
 * they can pause but never resume.
 */
using UnityEngine;

public class LL2GamePlayPresenter : ScreenPresenter<LL2GamePlayModel, LL2GamePlayView>
{
	public LL2PauseMenuPresenter m_pauseMenuPresenter;
	public UIPanelManager m_uiPanelManager;
	public GameModel m_sceneGamePlayModel;
	
	public override LL2GamePlayModel Model
	{
		get
		{
			return ServiceLocator.Get.GetService<LL2GamePlayModel>();
		}
	}
	
	public override Place Place
	{
		get
		{
			return GamePlayScreen.PLACE;
		}
	}
	
	public override void Bind()
	{
		m_view.PauseButton.SetValueChangedDelegate(OnPauseButtonClicked);
	
		Model.Paused += OnPaused;
		Model.Resumed += OnResumed;
		Model.Restarted += OnRestarted;
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.EXIT_GAME, this.OnExitGame);
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.PAUSE_GAME_PLAYER_INACTIVE, this.OnPauseGamePlayerInactive);
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.IN_GAME_PAUSE_HIDE_BUTTON, this.OnHidePauseButton);
	}
	
	public override void Unbind()
	{
		Model.Paused -= OnPaused;
		Model.Resumed -= OnResumed;
		Model.Restarted -= OnRestarted;
		m_view.PauseButton.SetValueChangedDelegate(null);
		
		m_pauseMenuPresenter.Unbind();
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.EXIT_GAME, this.OnExitGame);
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.PAUSE_GAME_PLAYER_INACTIVE, this.OnPauseGamePlayerInactive);
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.IN_GAME_PAUSE_HIDE_BUTTON, this.OnHidePauseButton);
		
		// Cleanup runs last and drops the model's scene reference, so the model's pause and
		// restart calls have no scene to act on until the next Go.
		Model.Cleanup();
	}
	
	private void OnApplicationPause(bool pause)
	{
		if(m_sceneGamePlayModel.IsShowingPostGame())
		{
			return;
		}
		
		// Only the move into pause acts. Coming back to the foreground leaves the game paused
		// until the player resumes.
		if(pause && !m_sceneGamePlayModel.Paused)
		{
			Model.TogglePause();
		}
	}
	
	private void OnPaused(object sender, System.EventArgs args)
	{
	}
	
	private void OnResumed(object sender, System.EventArgs args)
	{
	}
	
	private void OnPauseGamePlayerInactive(Notification n)
	{
		// PauseForInactivity raises the event that opens the still-there alert, and TogglePause
		// then pauses or resumes depending on the scene's current state.
		Model.PauseForInactivity();
		Model.TogglePause();
	}
	
	private void OnHidePauseButton(Notification n)
	{
		// The notification body must be a bool: true hides the button and false shows it.
		View.PauseButton.Hide((bool) n.Body);
	}

	private void OnExitGame(Notification n)
	{
		ServiceLocator.Get.GetService<AvatarClosetModel>().Reload();
		GoToPlace(MainMenuScreen.PLACE);
	}
	
	private void OnRestarted(object sender, System.EventArgs args)
	{
		ResetGame();
	}
	
	private void ResetGame()
	{
		Model.Restart();
	}
	
	public override void Go()
	{
		m_uiPanelManager.BringInImmediate(1);
		// Must run before any pause request, since TogglePause reads the scene model's Paused
		// state.
		Model.InitWith(m_sceneGamePlayModel);
		m_view.PauseButton.Hide(false);
		m_pauseMenuPresenter.GoWith(Model);
	}
	
	private void OnPauseButtonClicked(IUIObject o)
	{
		if(m_sceneGamePlayModel.IsShowingPostGame())
		{
			return;
		}
		
		if(!m_sceneGamePlayModel.Paused)
		{
			Model.TogglePause();
		}
	}
}
