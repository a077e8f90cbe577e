using UnityEngine;

/// <summary>
/// The AppController. GoToPlace asks the AdManager first, then loads the place's scene when it is
/// another one and keeps the place until that scene's PlaceController calls
/// ChangeActiveController; a place of the loaded scene, or of no scene, goes to the active
/// PlaceController at once. Launching a game goes to GamePlayScreen, a finished song to
/// SongResultsScreen.
/// </summary>
public abstract class MainAppPresenter : MBPresenter, AppController
{
	protected const int NO_SCENE = -1;

	private int m_scene = NO_SCENE;
	private PlaceController m_activeController;
	private Place m_pendingPlace;

	public string Id
	{
		get { return "app"; }
	}

	public Place CurrentPlace
	{
		get { return m_activeController != null ? m_activeController.CurrentPlace : null; }
	}

	protected abstract int SceneForPlace(Place place);

	public void StartApp()
	{
		Bind();
		Go();
	}

	public override void Bind()
	{
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.LAUNCH_GAME_APP, OnLaunchGame);
		NotificationBus.Get.RegisterListener<GamePlayNotifications>(GamePlayNotifications.SONG_COMPLETE, OnSongComplete);
	}

	public override void Unbind()
	{
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.LAUNCH_GAME_APP, OnLaunchGame);
		NotificationBus.Get.RemoveListener<GamePlayNotifications>(GamePlayNotifications.SONG_COMPLETE, OnSongComplete);
	}

	protected virtual void GoStartServices()
	{
		ServiceLocator.Get.GetService<AdManager>().StartService();
		ServiceLocator.Get.GetService<AdManagerModel>().GetAdsByDeviceID();
		ServiceLocator.Get.GetService<SongLibraryModel>().Load();
	}

	public bool HasPlace(Place place)
	{
		return SceneForPlace(place) != NO_SCENE || (m_activeController != null && m_activeController.HasPlace(place));
	}

	public bool GoToPlace(Place place)
	{
		if (ServiceLocator.Get.GetService<AdManager>().InterceptsPlace(place))
		{
			return false;
		}

		int scene = SceneForPlace(place);
		if (scene == NO_SCENE || scene == m_scene)
		{
			if (m_activeController == null)
			{
				m_pendingPlace = place;
				return true;
			}
			return m_activeController.GoToPlace(place);
		}

		if (m_activeController != null)
		{
			m_activeController.Unbind();
			m_activeController = null;
		}
		m_pendingPlace = place;
		m_scene = scene;
		Application.LoadLevel(scene);
		return true;
	}

	/// <summary>
	/// Called by a scene's PlaceController once its scene has started: binds it and sends it to the
	/// place waiting for it, or to its default place.
	/// </summary>
	public void ChangeActiveController(PlaceController c)
	{
		if (m_activeController != null && m_activeController != c)
		{
			m_activeController.Unbind();
		}
		m_activeController = c;
		Place place = m_pendingPlace;
		m_pendingPlace = null;

		c.Reset();
		c.Bind();
		if (place != null)
		{
			c.GoToPlace(place);
		}
		else
		{
			c.Go();
		}
	}

	private void OnLaunchGame(Notification n)
	{
		GoToPlace(GamePlayScreen.PLACE);
	}

	private void OnSongComplete(Notification n)
	{
		GoToPlace(SongResultsScreen.PLACE);
	}
}
