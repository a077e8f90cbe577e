using UnityEngine;

/// <summary>
/// PlaceController of the song-management scene. ChangePlace shows a place's screen presenter,
/// first pushing the place being left on the PlaceHistoryModel when asked to; the back and home
/// buttons of the screens return to the last place of that history and to the default place. The
/// scene's modal alert layer is bound with it.
/// </summary>
public abstract class SongMgmtAppPresenter : ScenePresenter<SongMgmtAppModel, SongMgmtAppView>
{
	public override string Id
	{
		get { return "songmgmt"; }
	}

	/// <summary>
	/// The SongMgmtAppModel on this GameObject unless another was set.
	/// </summary>
	public override SongMgmtAppModel Model
	{
		get
		{
			if (base.Model == null)
			{
				base.Model = GetComponent<SongMgmtAppModel>();
			}
			return base.Model;
		}
	}

	public override void Bind()
	{
		m_view.ModalAlertView.GetPresenter<ModalAlertPresenter>().GoWith(NoModel.INSTANCE);
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.BACK_BUTTON, OnBackButton);
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.HOME_BUTTON, OnHomeButton);
	}

	public override void Unbind()
	{
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.BACK_BUTTON, OnBackButton);
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.HOME_BUTTON, OnHomeButton);
		m_view.ModalAlertView.Presenter.Unbind();
		base.Unbind();
	}

	/// <summary>
	/// A place reached through the AppController is added to the history.
	/// </summary>
	protected override void GoWithPresentersTo(Place place)
	{
		ChangePlace(place, true);
	}

	protected void ChangePlace(Place place, bool addToHistory)
	{
		if (addToHistory && CurrentPlace != null)
		{
			ServiceLocator.Get.GetService<PlaceHistoryModel>().PushPlace(CurrentPlace);
		}
		base.GoWithPresentersTo(place);
	}

	protected void DisplayLoadingCircle(bool show)
	{
		m_view.LoadingCircle.Hide(!show);
		if (show)
		{
			m_view.LoadingCircle.PlayAnim(0);
		}
	}

	private void OnBackButton(Notification n)
	{
		Place place = ServiceLocator.Get.GetService<PlaceHistoryModel>().PopPlace();
		ChangePlace(place != null ? place : DefaultPlace, false);
	}

	private void OnHomeButton(Notification n)
	{
		ServiceLocator.Get.GetService<AppController>().GoToPlace(DefaultPlace);
	}
}
