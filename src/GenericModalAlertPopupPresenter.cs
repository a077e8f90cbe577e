/// <summary>
/// Presenter of a modal alert. Open shows the popup with the texts of SetupAlert and binds its
/// buttons (confirm and cancel close it unless overridden); Close unbinds and hides it. Opening and
/// closing are announced on the bus for the scene's alert layer.
/// </summary>
public abstract class GenericModalAlertPopupPresenter<ModelType, ViewType> : MBGenericViewComponentPresenter<ModelType, ViewType>, ModalAlertPopupPresenter
	where ModelType : class, Model
	where ViewType : class, ModalAlertPopupView
{
	private bool m_isOpen;

	public bool IsOpen
	{
		get { return m_isOpen; }
	}

	public void Open(ModelType model)
	{
		Model = model;
		Open();
	}

	public void Open()
	{
		Reset();
		Bind();
		Go();
		if (!m_isOpen)
		{
			m_isOpen = true;
			NotificationBus.Get.Dispatch(LLNotifications.MODAL_ALERT_OPEN, this);
		}
	}

	public void Close()
	{
		if (m_isOpen)
		{
			m_isOpen = false;
			Unbind();
			m_view.Transform.gameObject.SetActiveRecursively(false);
			NotificationBus.Get.Dispatch(LLNotifications.MODAL_ALERT_CLOSE, this);
		}
	}

	public override void Bind()
	{
		m_view.ConfirmButton.SetValueChangedDelegate(OnConfirmButtonClicked);
		m_view.CancelButton.SetValueChangedDelegate(OnCancelButtonClicked);
		BindAdditionalButtons();
	}

	public override void Go()
	{
		m_view.Transform.gameObject.SetActiveRecursively(true);
		SetupAlert();
	}

	public override void Unbind()
	{
		m_view.ConfirmButton.SetValueChangedDelegate(null);
		m_view.CancelButton.SetValueChangedDelegate(null);
	}

	/// <summary>
	/// Sets the alert's texts; runs each time it opens.
	/// </summary>
	protected abstract void SetupAlert();

	/// <summary>
	/// Binds buttons beyond the default confirm and cancel, or rebinds those.
	/// </summary>
	protected virtual void BindAdditionalButtons()
	{
	}

	protected virtual void OnConfirmButtonClicked(IUIObject o)
	{
		Close();
	}

	protected virtual void OnCancelButtonClicked(IUIObject o)
	{
		Close();
	}
}
