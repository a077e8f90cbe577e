/**
 * This screen allows the user to import a tranferable account token.
 * */
public class LL2TransAccountImportPresenter : SongMgmtScreenPresenter<DefaultModel, TransAccountImportView> 
{
	/// <summary>
	/// Placeholder shown in the text field; OnTextFieldFocus compares against it to decide whether
	/// to clear the field.
	/// </summary>
	const string DEFAULT_TEXT = "export code";
	
	public LL2PlayerInfoPresenter m_playerInfoBar;
	
	/// <summary>
	/// Keys passed to LStr.Get to look up the screen's localized strings.
	/// </summary>
	private const string LS_TITLE = "PMTransferAccountTitle";
	private const string LS_HEADER = "TAMImportYourAccountAlertTitle";
	private const string LS_CONTINUE_BUTTON = "TAIImportButton";
	private const string LS_MESSAGE = "TAIInstructions";
	
	public override Place Place 
	{ 
		get { return TransAccountImportScreen.PLACE; }
	} 

	protected override int ScreenPanelIndex 
	{
		get { return ScreenMenuManager.PANEL_TRANSFER_ACCOUNT_IMPORT; }
	}

	protected override bool DisplaysLogo 
	{
		get { return false; }
	}

	/// <summary>
	/// Alert presenters opened by the import notification listeners and closed again in
	/// ScreenUnbind.
	/// </summary>
	public ImportFailedAlertPresenter m_importFailedAlertPresenter;
	public ImportSuccessAlertPresenter m_importSuccessAlertPresenter;

	#region Overrides

	#region Model Go
	protected override void ScreenGoSetup() 
	{
		LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
		playerInfoModel.ScreenTitle = LStr.Get( LS_TITLE);
		m_playerInfoBar.GoWith( playerInfoModel);
		m_playerInfoBar.ReportInternetDrops = true;
		
		m_view.Bkg.Hide(false);
		
		m_view.CancelButton.Text = LStr.Get( LStr.ALERT_CANCEL);
		m_view.ContinueButton.Text = "Continue";
		
		m_view.MessageLabel.Text = LStr.Get( LS_MESSAGE);
		m_view.HeaderLabel.Text = LStr.Get( LS_HEADER);
		
		// Each showing of the screen resets the field to the placeholder, dropping any earlier
		// entry.
		m_view.TextField.Text = DEFAULT_TEXT;
		m_view.TextField.Hide(false);
	}

	protected override void ScreenGoLoaded() 
	{
	}
	#endregion
	#region Model Life Cycle
	protected override void ScreenBind() 
	{
		// Reports the network failure when the server is unreachable, but still goes on to hook up
		// the listeners and buttons below.
		if (!ServiceLocator.Get.GetService<NetworkAccessModel>( ).CheckAndUpdateLLServerReachability())
		{
			OnModelLoadFailNetwork();
		}

		NotificationBus.Get.RegisterListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, ImportTransferFailed);
		NotificationBus.Get.RegisterListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, ImportTransferSuccess);
		
		// TextField focus clears the default text in the text field.
		m_view.TextField.SetFocusDelegate( new UITextField.FocusDelegate(OnTextFieldFocus));
		
		m_view.CancelButton.SetValueChangedDelegate( OnCancelClicked);
		m_view.ContinueButton.SetValueChangedDelegate( OnContinueClicked);
	}

	protected override void ScreenUnbind() 
	{
		NotificationBus.Get.RemoveListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR, ImportTransferFailed);
		NotificationBus.Get.RemoveListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, ImportTransferSuccess);
		
		m_playerInfoBar.Unbind();
		
		m_view.CancelButton.SetValueChangedDelegate( null);
		m_view.ContinueButton.SetValueChangedDelegate( null);
		
		m_view.TextField.SetFocusDelegate( null);
		
		// Closing both alerts keeps a result alert from staying open after the screen is left.
		m_importFailedAlertPresenter.Close();
		m_importSuccessAlertPresenter.Close();
	}

	#endregion
	#endregion
	#region Notification Listeners
	void ImportTransferSuccess( Notification n)
	{
		ServiceLocator.Get.GetService<PaidStoreModel>().Reload();
		ServiceLocator.Get.GetService<FreeStoreModel>().Reload();
		ServiceLocator.Get.GetService<StoreModel>().Reload();
		ServiceLocator.Get.GetService<AvatarClosetModel>().Reload();
		ServiceLocator.Get.GetService<LL2PlayerInfoModel>().Reload();
		
		// Deletes every PlayerPrefs key after the reloads are requested. This includes the
		// tutorial flags read elsewhere, so GetInt returns 0 for them and the tutorials show
		// again.
		UnityEngine.PlayerPrefs.DeleteAll();
		
		m_importSuccessAlertPresenter.Open();
	}
	
	void ImportTransferFailed( Notification n)
	{
		// The error notification's body must be a boxed int or the cast throws; a body of 42
		// becomes the string "42" in the alert.
		int errorCode = (int) n.Body;
		string errorCodeString = errorCode.ToString();
		m_importFailedAlertPresenter.Open( new TWSError(ErrorType.NONE, errorCodeString));
	}
	#endregion
	#region Taps
	void OnTextFieldFocus( UITextField textField)
	{
		// Only the untouched placeholder is cleared, so refocusing keeps any text the player
		// typed.
		if (m_view.TextField.Text == DEFAULT_TEXT)
		{
			m_view.TextField.Text = string.Empty;
		}
	}
	
	void OnCancelClicked( IUIObject o)
	{
		// Cancel is handled as a generic back-button notification rather than a direct navigation.
		NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.BACK_BUTTON);
	}
	
	// imports the account for the player.
	void OnContinueClicked( IUIObject o)
	{
		// Sends the field text as it is; if the field was never focused, that is the placeholder
		// text itself.
		ServiceLocator.Get.GetService<TransferAccountModel>( ).ImportAccount( m_view.TextField.Text);
	}
	#endregion
}
