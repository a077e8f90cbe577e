/// <summary>
/// DL's about screen under its player-info bar: buttons for the song and game credits, the free
/// player and contact, a version label, and a contact email containing the player's handle.
/// </summary>
public class DLAboutPresenter : SongMgmtScreenPresenter<NoModel, AboutView>
{
	private const string LS_BTN_SONG_CREDITS = "AMSongCreditsButton";
	private const string LS_BTN_GAME_CREDITS = "AMGameCreditsButton";
	private const string LS_BTN_FREE_PLAYER = "AMFreePlayerButton";
	private const string LS_BTN_CONTACT_US = "AMContactUsButton";
	private const string LS_VERSION_FORMAT = "OMVersionLabelTitleFormat";

	public DLPlayerInfoPresenter m_playerInfoBar;

	public override Place Place { get { return AboutScreen.PLACE; } }
	protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_ABOUT; } }
	protected override bool DisplaysLogo { get { return false; } }

	protected override void ScreenGoSetup()
	{
		m_playerInfoBar.GoWith(NoModel.INSTANCE);
		m_view.SongCreditsButton.Text = LStr.Get(LS_BTN_SONG_CREDITS);
		m_view.GameCreditsButton.Text = LStr.Get(LS_BTN_GAME_CREDITS);
		m_view.FreeMusicPlayerButton.Text = LStr.Get(LS_BTN_FREE_PLAYER);
		m_view.ContactUsButton.Text = LStr.Get(LS_BTN_CONTACT_US);

		// "Version %@ (%@)" becomes "Version 2.0 (1)"; the contact email sends the label's text.
		string version = TWUtils.ReplaceFirst(LStr.Get(LS_VERSION_FORMAT), "%@", ServiceLocator.Get.GetService<VersionService>().GetVersionName());
		m_view.VersionLabel.Text = TWUtils.ReplaceFirst(version, "%@", "1");

		// The handle is loaded ahead of time so the contact email can include it.
		HandleModel handle = ServiceLocator.Get.GetService<HandleModel>();
		if (!handle.IsLoaded)
		{
			handle.Load();
		}
	}

	protected override void ScreenGoLoaded()
	{
	}

	protected override void ScreenBind()
	{
		m_view.SongCreditsButton.SetValueChangedDelegate(OnSongCreditsClicked);
		m_view.GameCreditsButton.SetValueChangedDelegate(OnGameCreditsClicked);
		m_view.FreeMusicPlayerButton.SetValueChangedDelegate(OnFreeMusicPlayerClicked);
		m_view.ContactUsButton.SetValueChangedDelegate(OnContactUsClicked);
	}

	protected override void ScreenUnbind()
	{
		m_playerInfoBar.Unbind();
		m_view.SongCreditsButton.SetValueChangedDelegate(null);
		m_view.GameCreditsButton.SetValueChangedDelegate(null);
		m_view.FreeMusicPlayerButton.SetValueChangedDelegate(null);
		m_view.ContactUsButton.SetValueChangedDelegate(null);
	}

	private void OnSongCreditsClicked(IUIObject o)
	{
		GoToPlace(SongCreditsSelectionScreen.PLACE);
	}

	private void OnGameCreditsClicked(IUIObject o)
	{
		GoToPlace(GameCreditsScreen.PLACE);
	}

	private void OnFreeMusicPlayerClicked(IUIObject o)
	{
		GoToPlace(FreeMusicPlayerScreen.PLACE);
	}

	/// <summary>
	/// Nothing is sent when no email client is set up; "&lt;unknown&gt;" is sent when the player has
	/// no handle.
	/// </summary>
	private void OnContactUsClicked(IUIObject o)
	{
		EmailService svc = ServiceLocator.Get.GetService<EmailService>();
		HandleModel handle = ServiceLocator.Get.GetService<HandleModel>();
		if (svc.IsEmailClientSetup())
		{
			svc.SendContactUsEmail(ServiceLocator.Get.GetService<ProductInfoService>().GetProductName(), handle.HasHandle ? handle.Handle : "<unknown>", m_view.VersionLabel.Text);
		}
	}
}
