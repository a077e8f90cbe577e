/*
 * Runs the about screen. It fills the title and button labels, builds a version string and loads
 * the handle model if needed. Four buttons lead to the free music player, song credits, game
 * credits and a contact email. The version string built during setup is kept in m_VersionFormat
 * and passed to the contact email, so ScreenGoSetup has to run before a Contact Us tap. When no
 * mail client is set up, the tap opens the no-email popup instead of sending.
 */
using UnityEngine;

public class LL2AboutPresenter : SongMgmtScreenPresenter<DefaultModel, AboutView> {
    private const string LS_TITLE = "AMTitle";
    private static string LS_BTN_SONG_CREDITS = "AMSongCreditsButton";
    private static string LS_BTN_GAME_CREDITS = "AMGameCreditsButton";
    private static string LS_BTN_FREE_PLAYER = "AMFreePlayerButton";
    private static string LS_BTN_CONTACT_US = "AMContactUsButton";

    public LL2PlayerInfoPresenter m_playerInfoBar;
    /// <summary>
    /// Typed as MBPresenter; both uses cast it to ModalAlertPopupPresenter and do nothing when the
    /// cast fails.
    /// </summary>
    public MBPresenter m_NoEmailPopup;

    /// <summary>
    /// Holds the localized version label after its placeholders are filled. ScreenGoSetup sets it,
    /// and OnContactUsClicked reuses it as the email's version text.
    /// </summary>
    private string m_VersionFormat;

    //override properties
    public override Place Place { get { return AboutScreen.PLACE; } }

    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_ABOUT; } }

    protected override void ScreenGoSetup() {
        LL2PlayerInfoModel info = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        info.ScreenTitle = LStr.Get(LS_TITLE);
        m_playerInfoBar.GoWith(info);
        m_view.SongCreditsButton.Text = LStr.Get(LS_BTN_SONG_CREDITS);
        m_view.GameCreditsButton.Text = LStr.Get(LS_BTN_GAME_CREDITS);
        m_view.FreeMusicPlayerButton.Text = LStr.Get(LS_BTN_FREE_PLAYER);

        m_VersionFormat = LStr.Get("OMVersionLabelTitleFormat");
        // Two ReplaceFirst calls fill the format's "%@" placeholders in order, the version name
        // first and then the literal "1". For example, "Version %@ (%@)" with version name "2.0"
        // gives "Version 2.0 (1)".
        m_VersionFormat = TWUtils.ReplaceFirst(m_VersionFormat, "%@", ServiceLocator.Get.GetService<VersionService>().GetVersionName());
        m_VersionFormat = TWUtils.ReplaceFirst(m_VersionFormat, "%@", "1");
        m_view.VersionLabel.Text = m_VersionFormat;
        m_view.ContactUsButton.Text = LStr.Get(LS_BTN_CONTACT_US);

        HandleModel handleModel = ServiceLocator.Get.GetService<HandleModel>();
        // Loaded here if not yet loaded, so that OnContactUsClicked can read HasHandle and Handle
        // later.
        if (handleModel.IsLoaded == false) handleModel.Load();
    } // ScreenGoSetup

    protected override void ScreenGoLoaded() {
    } // ScreenGoLoaded

    protected override void ScreenBind() {
        m_view.FreeMusicPlayerButton.SetValueChangedDelegate(this.OnFreeMusicPlayerClicked);
        m_view.SongCreditsButton.SetValueChangedDelegate(this.OnSongCreditsClicked);
        m_view.GameCreditsButton.SetValueChangedDelegate(this.OnGameCreditsClicked);
        m_view.ContactUsButton.SetValueChangedDelegate(this.OnContactUsClicked);
    } // ScreenBind

    protected override void ScreenUnbind() {
        m_playerInfoBar.Unbind();
        m_view.FreeMusicPlayerButton.SetValueChangedDelegate(null);
        m_view.SongCreditsButton.SetValueChangedDelegate(null);
        m_view.GameCreditsButton.SetValueChangedDelegate(null);
        m_view.ContactUsButton.SetValueChangedDelegate(null);

        // Closes the no-email popup on leaving, so it does not stay open over the next screen.
        ModalAlertPopupPresenter popup = m_NoEmailPopup as ModalAlertPopupPresenter;
        if (popup != null)
        {
            popup.Close();
        }
    } // ScreenUnbind

    //lol 2 no log0
    protected override bool DisplaysLogo { get { return false; } }

    private void
    OnFreeMusicPlayerClicked(IUIObject o)
    {
        GoToPlace(FreeMusicPlayerScreen.PLACE);
    } // OnFreeMusicPlayerClicked

    private void
    OnSongCreditsClicked(IUIObject o)
    {
        GoToPlace(SongCreditsSelectionScreen.PLACE);
    } // OnSongCreditsClicked

    private void
    OnGameCreditsClicked(IUIObject o)
    {
        GoToPlace(GameCreditsScreen.PLACE);
    } // OnGameCreditsClicked

    private void
    OnContactUsClicked(IUIObject o)
    {
        EmailService svc = ServiceLocator.Get.GetService<EmailService>();

        // Without a configured mail client, the popup opens and the handler returns; no email is
        // sent.
        if (!svc.IsEmailClientSetup())
        {
            ModalAlertPopupPresenter popup = m_NoEmailPopup as ModalAlertPopupPresenter;
            if (popup != null)
            {
                popup.Open();   
            }
            return;
            
        }

        // Falls back to the literal "<unknown>" when the handle model reports no handle.
        string quavovelId = "<unknown>";
        HandleModel model = ServiceLocator.Get.GetService<HandleModel>();

        if (model.HasHandle)
        {
            quavovelId = model.Handle;
        }

        // The email carries the product name, the handle or fallback id, and the version text
        // built in ScreenGoSetup.
        svc.SendContactUsEmail(ServiceLocator.Get.GetService<ProductInfoService>().GetProductName(), quavovelId, m_VersionFormat);
    }

} // LL2AboutPresenter
