/*
 * Lets the user pick a handle, either by tapping a suggested handle or by typing one. Once
 * ScreenGoLoaded has run, Update polls the text field and sends each new value to the shared
 * CheckHandleModel. That model's load events refresh the status label, the spinner and the save
 * button. Saving passes CheckHandleModel's handle to HandleSelectionModel.SetHandle; success goes
 * to the song results place, and failure opens an alert.
 */
using UnityEngine;
using System;

public class HandleSelectionPresenter : SongMgmtScreenPresenter<HandleSelectionModel, HandleSelectionView>
{
	/// <summary>
	/// Keys passed to LStr.Get. The placeholder's localised text is also compared with the field's
	/// contents to tell untouched text from user input.
	/// </summary>
	private static String LS_CUSTOM_NAME_PLACEHOLDER = "SHCustomNamePlaceHolder";
	private static String LS_NAME_CHECK_STATUS_AVAILABLE = "SHNameAvailable";
	private static String LS_NAME_CHECK_STATUS_UNAVAILABLE = "SHNameNotAvailable";
	private static String LS_NAME_CHECK_STATUS_CHECKING = "SHNameChecking";
	private static String LS_NAME_CHECK_STATUS_NETWORK_ERROR = "EPNicknameNetworkFailure";
	
	private static String LS_INSTRUCTIONS = "SHInstructions";
	private static String LS_BTN_SAVE = "SHApproveButton";

	public SetHandleFailedAlertPresenter m_setHandleFailedAlertPresenter;
	
	/// <summary>
	/// Gates polling in Update. It is set only after ScreenGoLoaded has filled the suggestions, and
	/// cleared by Reset and ScreenUnbind.
	/// </summary>
	private bool m_checkingHandles;
	/// <summary>
	/// Last text passed to UpdateDesiredHandle, so that Update checks each new value once instead
	/// of on every frame.
	/// </summary>
	private String m_workingHandle;
	private String m_customNamePlaceholder;
	
	public HandleSelectionPresenter()
	{
	}

	public override Place Place
	{
		get
		{
			return HandleSelectionScreen.PLACE;			
		}
	}
	
	public override HandleSelectionModel Model
	{
		get 
		{
			return ServiceLocator.Get.GetService<HandleSelectionModel>();
		}
	}
	
	public override void Reset()
	{
		base.Reset();
		m_view.CustomHandleTextField.Text = string.Empty;		
		UpdateDesiredHandle(string.Empty);
		// Setting this to null after the call makes the next polled text, even an empty one,
		// differ from it, so that text is sent again.
		m_workingHandle = null;
		m_checkingHandles = false;
	}
	
	protected override int ScreenPanelIndex
	{
		get
		{
			return ScreenMenuManager.PANEL_HANDLE_SELECTION;
		}
	}
	
	/// <summary>
	/// Handlers added to the shared CheckHandleModel here must be removed in ScreenUnbind, or they
	/// stay attached to it.
	/// </summary>
	protected override void ScreenBind()
	{
		m_view.SaveButton.SetValueChangedDelegate(OnSaveClicked);
		m_view.CustomHandleTextField.SetFocusDelegate(OnCustomHandleTextFocus);
		
		CheckHandleModel m = ServiceLocator.Get.GetService<CheckHandleModel>();		
		m.LoadSucceeded += OnCheckHandleSuccess;
		m.LoadFailed += OnCheckHandleFail;
	}
	
	
	protected override void ScreenUnbind()
	{
		CheckHandleModel m = ServiceLocator.Get.GetService<CheckHandleModel>();		
		m.LoadSucceeded -= OnCheckHandleSuccess;
		m.LoadFailed -= OnCheckHandleFail;
		
		m_view.SaveButton.SetValueChangedDelegate(null);
		m_view.CustomHandleTextField.SetFocusDelegate(null);
		
		for (int i = 0; i < m_view.SuggestedHandleButtons.Length; ++i)
		{
			m_view.SuggestedHandleButtons[i].SetValueChangedDelegate(null);
		}
		
		m_setHandleFailedAlertPresenter.Close();
		m_checkingHandles = false;
	}
	
	protected override void ScreenGoSetup()
	{
		PackedSprite bkg = m_view.Bkg;
		if (bkg != null)
		{
			bkg.Hide(false);
		}
		m_view.DescriptionLabel.maxWidth = 8.5f;
		m_view.CustomHandleTextField.Text = CustomNamePlaceHolder;
		m_view.SaveButton.Text = LStr.Get(LS_BTN_SAVE);
		m_view.DescriptionLabel.Text = LStr.Get(LS_INSTRUCTIONS);
		UpdateCheckHandleStatus();		
	}

	/// <summary>
	/// Shows suggestions in order and hides spare buttons. With 4 buttons and 2 suggestions,
	/// buttons 2 and 3 are hidden and get no delegate.
	/// </summary>
	protected override void ScreenGoLoaded()
	{		
		for (int i = 0; i < m_view.SuggestedHandleButtons.Length; ++i)
		{
			if (i < Model.SuggestedHandles.Count)
			{
				m_view.SuggestedHandleButtons[i].Hide(false);
				m_view.SuggestedHandleButtons[i].Text = Model.SuggestedHandles[i];
				m_view.SuggestedHandleButtons[i].SetValueChangedDelegate(OnSuggestedHandleClick);
			}
			else
			{
				m_view.SuggestedHandleButtons[i].Hide(true);
				m_view.SuggestedHandleButtons[i].SetValueChangedDelegate(null);
			}			
		}
		
		// Text typed before this point is not checked.
		m_checkingHandles = true;
	}
		
	private CheckHandleModel CheckHandleModel
	{
		get 
		{
			return ServiceLocator.Get.GetService<CheckHandleModel>();
		}
	}
	
	/// <summary>
	/// Disabling save first blocks repeat requests while one is pending. The saved value is the
	/// handle that CheckHandleModel holds, not the raw field text.
	/// </summary>
	private void SaveHandle()
	{
		EnableSaveButton(false);
		Model.SetHandle(CheckHandleModel.Handle,
		                new ServiceAsyncResponseHandler<SetHandleRequest>(OnSetHandleSuccess, OnSetHandleFail));
	}
	
	/// <summary>
	/// Sends the suggestion for checking and then saves at once, without waiting for the check
	/// result.
	/// </summary>
	private void OnSuggestedHandleClick(IUIObject o)
	{	
		UpdateDesiredHandle((o as UIButton).Text);
		SaveHandle();	
	}
	
	public void Update()
	{		
		if (m_checkingHandles)
		{			
			String handle = m_view.CustomHandleTextField.Text;			
			// For example, typing "ab" after "a" sends "ab" once, and later polls find it equal to
			// m_workingHandle. The placeholder text itself is never checked.
			if (handle != m_workingHandle && handle != CustomNamePlaceHolder)
			{
				UpdateDesiredHandle(handle);		
			}
		}
	}
	
	private void OnCustomHandleTextFocus(UITextField textField)
	{
		// Only the placeholder is cleared, so text the user typed stays when the field is focused
		// again.
		if (m_view.CustomHandleTextField.Text == CustomNamePlaceHolder)
		{
			m_view.CustomHandleTextField.Text = string.Empty;
		}
	}
	
	private void OnSaveClicked(IUIObject o)
	{
		SaveHandle();
	}
	
	private void OnSetHandleSuccess(SetHandleRequest r)
	{
		Debug.Log("SetHandle Worked. New Handle - " + ServiceLocator.Get.GetService<HandleModel>().Handle);
		// Unloads the check before leaving the screen.
		UpdateDesiredHandle(null);
		GoToPlace(SongResultsScreen.PLACE);
	}
	
	private void OnSetHandleFail(SetHandleRequest r)
	{
		// Re-enables save if the last check still reports the handle as available, undoing the
		// disable done in SaveHandle.
		UpdateCheckHandleStatus();
		m_setHandleFailedAlertPresenter.Open();
	}
	
	private void UpdateDesiredHandle(String desiredHandle)
	{
		m_workingHandle = desiredHandle;
		// Null or whitespace-only input unloads the check instead of sending it. The status is
		// then refreshed at once, and again by the model's load events.
		if (desiredHandle == null || desiredHandle.Trim().Length == 0)
		{
			CheckHandleModel.Unload();
		}
		else
		{
			CheckHandleModel.CheckHandle(desiredHandle);	
		}
		
		UpdateCheckHandleStatus();
	}
	
	private void EnableSaveButton(bool tf)
	{
		if (tf)
		{
			m_view.SaveButton.controlIsEnabled = true;
			m_view.SaveButton.SetColor(Color.white);
		}
		else
		{
			m_view.SaveButton.controlIsEnabled = false;
			m_view.SaveButton.SetColor(new Color(1,1,1, 0.5f));
		}	
	}
	
	/// <summary>
	/// Starts with everything hidden and save disabled, then turns on only what the status needs.
	/// Save is enabled for HANDLE_AVAILABLE alone, and statuses without a case leave the label and
	/// spinner hidden.
	/// </summary>
	private void UpdateCheckHandleStatus()
	{
		CheckHandleRequestStatus stat = CheckHandleModel.CheckHandleRequestStatus;
		m_view.CheckingLabel.Hide(true);
		m_view.CheckingCircle.Hide(true);
		m_view.CheckingCircle.StopAnim();
		EnableSaveButton(false);
		switch (stat)
		{
			case CheckHandleRequestStatus.HANDLE_AVAILABLE:
				m_view.CheckingLabel.Hide(false);
				m_view.CheckingLabel.Text = LStr.Get(LS_NAME_CHECK_STATUS_AVAILABLE);
				m_view.CheckingLabel.Color = Color.white;			
				EnableSaveButton(true);
				break;
			case CheckHandleRequestStatus.HANDLE_UNAVAILABLE:
				m_view.CheckingLabel.Hide(false);
				m_view.CheckingLabel.Text = LStr.Get(LS_NAME_CHECK_STATUS_UNAVAILABLE);
				m_view.CheckingLabel.Color = Color.red;	
				break;
			case CheckHandleRequestStatus.REQUEST_FAILED:
				m_view.CheckingLabel.Hide(false);
				m_view.CheckingLabel.Text = LStr.Get(LS_NAME_CHECK_STATUS_NETWORK_ERROR);
				m_view.CheckingLabel.Color = Color.red;	
				break;
			case CheckHandleRequestStatus.CHECKING:
				m_view.CheckingLabel.Hide(false);
				m_view.CheckingLabel.Text = LStr.Get(LS_NAME_CHECK_STATUS_CHECKING);
				m_view.CheckingLabel.Color = Color.white;	
				m_view.CheckingCircle.Hide(false);
				m_view.CheckingCircle.DoAnim(0);
				break;
			default:
				m_view.CheckingLabel.Hide(true);
				m_view.CheckingCircle.Hide(true);
				m_view.CheckingCircle.StopAnim();
				break;
		}
	}
	
	private void OnCheckHandleSuccess(object sender, EventArgs args)
	{
		UpdateCheckHandleStatus();
	}
	
	private void OnCheckHandleFail(object sender, EventArgs args)
	{
		UpdateCheckHandleStatus();
	}
	
	private String CustomNamePlaceHolder
	{
		get
		{
			// Looked up once and then cached.
			if (m_customNamePlaceholder == null)
			{
				m_customNamePlaceholder = LStr.Get(LS_CUSTOM_NAME_PLACEHOLDER);
			}
			return m_customNamePlaceholder;
		}
	}
}
