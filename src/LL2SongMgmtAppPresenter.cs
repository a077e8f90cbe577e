/*
 * Top-level presenter that routes the app between screens. Each navigation shows a loading circle,
 * loads the shared model on first use and resumes pending downloads. The loading circle is hidden
 * once the presenters are moved to the place. Bind adds listeners for the intro, tutorial and
 * splash notifications and for game-play model load results, and Unbind must remove them with the
 * same handlers.
 */
using System;
using UnityEngine;

public class LL2SongMgmtAppPresenter : SongMgmtAppPresenter
{
	/// <summary>
	/// PlayerPrefs key; GetInt returns 0 when the key is absent, so the tutorial is shown until
	/// something stores 1 here.
	/// </summary>
	static string FIRST_RUN_TUTORIAL = "FirstRunTutorial";

	public bool m_skipIntro = false;

	#region Presenter Life Cycle

	public override void Bind()
	{
		base.Bind();

		NotificationBus observer = NotificationBus.Get;

		observer.RegisterListener<LLNotifications>( LLNotifications.INTRO_COMPLETE, OnIntroComplete);
		observer.RegisterListener<LLNotifications>( LLNotifications.MAIN_MENU_TUTORIAL, OnHowToPlay);
		
		ServiceLocator.Get.GetService<GamePlayModel>().LoadSucceeded += OnGamePlayModelLoadSuccess;
		ServiceLocator.Get.GetService<GamePlayModel>().LoadFailed += OnGamePlayModelLoadFail;

		observer.RegisterListener<LLNotifications>( LLNotifications.SPLASH_VIDEO_COMPLETE, OnSplashScreenVideoComplete);
	}
	
	protected override Place DefaultPlace 
	{ 
		get
		{
			return MainMenuScreen.PLACE;
		}
	}

	public override void Unbind( )
	{
		base.Unbind( );

		NotificationBus observer = NotificationBus.Get;

		observer.RemoveListener<LLNotifications>( LLNotifications.INTRO_COMPLETE, OnIntroComplete);
		observer.RemoveListener<LLNotifications>( LLNotifications.MAIN_MENU_TUTORIAL, OnHowToPlay);
		
		ServiceLocator.Get.GetService<GamePlayModel>().LoadSucceeded -= OnGamePlayModelLoadSuccess;
		ServiceLocator.Get.GetService<GamePlayModel>().LoadFailed -= OnGamePlayModelLoadFail;
		
		observer.RemoveListener<LLNotifications>( LLNotifications.SPLASH_VIDEO_COMPLETE, OnSplashScreenVideoComplete);
	}

	#endregion
	#region Core

	public override bool GoToPlace(Place place)
	{
		DisplayLoadingCircle( true);
		
		bool HasAppControllerGoneTo = base.GoToPlace( place);
		
		// The model is loaded after the base navigation, so the first navigation starts the load
		// and later ones skip it.
		if ( !Model.IsLoaded)
		{
			Model.Load();
		}
		ServiceLocator.Get.GetService<DownloadModel>().ResumeDownloadsInProgress();
			
		return HasAppControllerGoneTo;
	}

	protected override void GoWithPresentersTo( Place place)
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::GoWithPresentersTo(" + place + ")");
		DisplayLoadingCircle( false);
		m_view.ModalAlertView.Presenter.Go();
		DisplayFirstScreen( place);
	}

	#endregion

	void OnHowToPlay(Notification n)
	{
		ServiceLocator.Get.GetService<AppController>( ).GoToPlace(TutorialScreen.PLACE);
	}
	
	void OnIntroComplete( Notification n)
	{
		Debug.Log( "[" + Time.time + "] " + GetType() + "::OnIntroComplete()");
		
		if ( PlayerPrefs.GetInt( FIRST_RUN_TUTORIAL) != 1)
		{
			ServiceLocator.Get.GetService<AppController>( ).GoToPlace( TutorialScreen.PLACE);
		}
		else
		{
			DisplayFirstScreen( DefaultPlace);
		}
	}

	void OnSplashScreenVideoComplete( Notification n)
	{
		// Only records that the splash video has played; no navigation happens here.
		Model.HasShownSplashScreen = true;
	}
	
	void OnGamePlayModelLoadSuccess( object sender, EventArgs args)
	{
		LL2GamePlayModel gpm = ServiceLocator.Get.GetService<LL2GamePlayModel>();
		// A song load with a difficulty already chosen goes straight to game play; otherwise the
		// player picks a difficulty first.
		if (gpm.Difficulty != null)
		{
			ServiceLocator.Get.GetService<AppController>( ).GoToPlace( GamePlayScreen.PLACE);
		}
		else
		{
			ChangePlace( DifficultySelectionScreen.PLACE, true);
		}
	}
	
	void OnGamePlayModelLoadFail( object sender, EventArgs args)
	{
		// Song is probably corrupted.
		NotificationBus.Get.Dispatch<SongSelectionNotifications>( SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED);
	}

	protected void DisplayIntro()
	{
		ChangePlace( IntroScreen.PLACE, false);
	}

	protected void DisplayFirstScreen( Place place)
	{
		// A null place falls back to the main menu.
		if ( place == null)
		{
			place = MainMenuScreen.PLACE;
		}

		ChangePlace( place, true);
	}
}
