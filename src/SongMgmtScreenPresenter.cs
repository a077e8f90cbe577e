using System;
using UnityEngine;

/// <summary>
/// Base of the song-management screens. Bind wires the back and home buttons and the model's load
/// events, then ScreenBind. Reset resets the view too. Go brings in the screen's panel, shows or
/// hides the logo and buttons, runs ScreenGoSetup, then ScreenGoLoaded once a loadable model is
/// loaded (loading it first, with the loading circle, when it is not). Unbind runs ScreenUnbind and
/// releases the view.
/// </summary>
public abstract class SongMgmtScreenPresenter<ModelType, ViewType> : ScreenPresenter<ModelType, ViewType>, ScreenPanelPresenter
	where ModelType : class, Model
	where ViewType : class, SongMgmtScreenView
{
	/// <summary>
	/// Optional; opened when the model fails to load or the network is unreachable.
	/// </summary>
	public GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView> m_loadFailedAlertPresenter;

	private LoadableModel m_loadableModel;

	protected abstract int ScreenPanelIndex { get; }

	protected virtual bool DisplaysLogo { get { return true; } }
	protected virtual bool DisplaysBackButton { get { return true; } }
	protected virtual bool DisplaysHomeButton { get { return true; } }
	protected virtual bool PanelAnimatesIn { get { return true; } }

	public UIPanel UIPanel
	{
		get { return GetComponent<UIPanel>(); }
	}

	protected abstract void ScreenBind();
	protected abstract void ScreenUnbind();
	protected abstract void ScreenGoLoaded();

	protected virtual void ScreenGoSetup()
	{
	}

	protected virtual void ScreenReset()
	{
	}

	public override void Reset()
	{
		base.Reset();
		m_view.Reset();
		ScreenReset();
	}

	public override void Bind()
	{
		m_view.BackButton.SetValueChangedDelegate(OnBackButtonClicked);
		m_view.HomeButton.SetValueChangedDelegate(OnHomeButtonClicked);
		m_loadableModel = Model as LoadableModel;
		if (m_loadableModel != null)
		{
			m_loadableModel.LoadSucceeded += OnModelLoadSuccess;
			m_loadableModel.LoadFailed += OnModelLoadFail;
		}
		ScreenBind();
	}

	public override void Go()
	{
		ScreenMenuManager menu = (ScreenMenuManager)FindObjectOfType(typeof(ScreenMenuManager));
		menu.BringInPanel(ScreenPanelIndex, !PanelAnimatesIn);
		m_view.TopLogo.Hide(!DisplaysLogo);
		m_view.BackButton.Hide(!DisplaysBackButton);
		m_view.HomeButton.Hide(!DisplaysHomeButton);

		ScreenGoSetup();

		if (m_loadableModel != null && !m_loadableModel.IsLoaded)
		{
			DisplayLoadingCircle(true);
			m_loadableModel.Load();
		}
		else
		{
			DisplayLoadingCircle(false);
			ScreenGoLoaded();
		}
	}

	public override void Unbind()
	{
		m_view.BackButton.SetValueChangedDelegate(null);
		m_view.HomeButton.SetValueChangedDelegate(null);
		if (m_loadableModel != null)
		{
			m_loadableModel.LoadSucceeded -= OnModelLoadSuccess;
			m_loadableModel.LoadFailed -= OnModelLoadFail;
			m_loadableModel = null;
		}
		ScreenUnbind();
		m_view.Release();
	}

	protected void DisplayLoadingCircle(bool show)
	{
		m_view.LoadingCircle.Hide(!show);
		if (show)
		{
			m_view.LoadingCircle.PlayAnim(0);
		}
	}

	protected virtual void OnModelLoadFail(object sender, EventArgs args)
	{
		DisplayLoadingCircle(false);
		Debug.Log(GetType() + "::OnModelLoadFail: errortype=" + m_loadableModel.ErrorType + ", error=" + m_loadableModel.ErrorMessage);
		if (m_loadFailedAlertPresenter != null)
		{
			m_loadFailedAlertPresenter.Open(new TWSError(m_loadableModel.ErrorType, m_loadableModel.ErrorMessage));
		}
	}

	protected void OnModelLoadFailNetwork()
	{
		if (m_loadFailedAlertPresenter != null)
		{
			m_loadFailedAlertPresenter.Open(new TWSError(ErrorType.NETWORK, string.Empty));
		}
	}

	private void OnModelLoadSuccess(object sender, EventArgs args)
	{
		DisplayLoadingCircle(false);
		ScreenGoLoaded();
	}

	private void OnBackButtonClicked(IUIObject o)
	{
		NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.BACK_BUTTON);
	}

	private void OnHomeButtonClicked(IUIObject o)
	{
		NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.HOME_BUTTON);
	}
}
