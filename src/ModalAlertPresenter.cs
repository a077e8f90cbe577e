using System.Collections.Generic;

/// <summary>
/// The scene's modal alert layer: while any alert is open its view's object (the blocker behind the
/// popups) is active, else inactive; its children, the popups among them, keep their own state.
/// </summary>
public class ModalAlertPresenter : MBGenericViewComponentPresenter<NoModel, MBView>
{
	private List<ModalAlertPopupPresenter> m_openAlerts = new List<ModalAlertPopupPresenter>();

	public override void Bind()
	{
		NotificationBus.Get.RegisterListener(LLNotifications.MODAL_ALERT_OPEN, OnAlertOpen);
		NotificationBus.Get.RegisterListener(LLNotifications.MODAL_ALERT_CLOSE, OnAlertClose);
	}

	public override void Go()
	{
		View.gameObject.active = m_openAlerts.Count > 0;
	}

	public override void Unbind()
	{
		NotificationBus.Get.RemoveListener(LLNotifications.MODAL_ALERT_OPEN, OnAlertOpen);
		NotificationBus.Get.RemoveListener(LLNotifications.MODAL_ALERT_CLOSE, OnAlertClose);
	}

	private void OnAlertOpen(Notification n)
	{
		m_openAlerts.Add(n.Body as ModalAlertPopupPresenter);
		Go();
	}

	private void OnAlertClose(Notification n)
	{
		m_openAlerts.Remove(n.Body as ModalAlertPopupPresenter);
		Go();
	}
}
