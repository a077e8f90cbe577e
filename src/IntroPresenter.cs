/*
 * Presents the intro screen. On load it resets the background presenter and plays the intro, with
 * the start button reparented onto the background view. Both the start button and the screen-wide
 * start button dispatch INTRO_COMPLETE on the notification bus. Unbinding puts the start button
 * back under this presenter's transform, stops the intro and returns the background to normal
 * playback.
 */
using System;
using UnityEngine;

public class IntroPresenter : SongMgmtScreenPresenter<MainAppModel, IntroView>
{
	private static String LS_BTN_START = "SAStart";
	
	public BackgroundPresenter m_backgroundPresenter;
	
	public IntroPresenter()
	{
	}

	public override Place Place
	{
		get
		{
			return IntroScreen.PLACE;			
		}
	}
	
	public override MainAppModel Model
	{
		get 
		{
			return ServiceLocator.Get.GetService<MainAppModel>();
		}
	}
				
	protected override int ScreenPanelIndex
	{
		get
		{
			return ScreenMenuManager.PANEL_INTRO;
		}	
	}
	
	protected override bool DisplaysLogo
	{
		get 
		{
			return false;	
		}
	}
	
	protected override bool DisplaysHomeButton
	{
		get 
		{
			return false;
		}
	}
	
	protected override bool DisplaysBackButton
	{
		get 
		{
			return false;	
		}
	}
	
	protected override void ScreenBind()
	{				
		m_view.StartButton.SetValueChangedDelegate(OnStartButtonClicked);
		m_view.ScreenStartButton.Hide(false);
		m_view.ScreenStartButton.SetValueChangedDelegate(OnStartButtonClicked);
	}
	
	protected override void ScreenGoSetup()
	{
		m_view.StartButton.Text = LStr.Get(LS_BTN_START);
	}
	
	protected override void ScreenGoLoaded()
	{						
		m_backgroundPresenter.Reset();
		
		PlayIntro();
	}
			
	protected override void ScreenUnbind()
	{	
		m_view.ScreenStartButton.SetValueChangedDelegate(null);
		m_view.ScreenStartButton.Hide(true);
		m_view.StartButton.SetValueChangedDelegate(null);
		// Moves the start button back from the background view, where PlayIntro placed it, and
		// reactivates it together with its children.
		m_view.StartButton.transform.parent = this.transform;
		m_view.StartButton.gameObject.SetActiveRecursively(true);
		
		m_backgroundPresenter.StopIntro();
		m_backgroundPresenter.PlayBkgNormal();
	}
	
	/// <summary>
	/// Marks the intro as played in MainAppModel before resetting the screen and starting the
	/// background intro. The method is public, so other code can call it.
	/// </summary>
	public void PlayIntro()
	{
		Model.HasIntroPlayed = true;
		
		Reset();
		
		m_view.StartButton.transform.parent = m_backgroundPresenter.View.transform;
		m_view.StartButton.transform.localPosition = new Vector3(0,-10,-1);
		
		m_backgroundPresenter.PlayIntro();
	}
	
	private void OnStartButtonClicked(IUIObject o)
	{
		NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.INTRO_COMPLETE);
	}
	
}
