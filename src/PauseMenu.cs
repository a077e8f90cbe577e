/*
 * Runs the in-game pause screen and the popups it opens. PauseMenuPresenter reads the
 * GamePlayModel from the service locator and fills localized button labels and a song header in
 * Go. Bind wires each button either to a notification on the bus (resume, restart) or to a child
 * popup presenter (volume, exit). The alert presenters and the volume presenter fill their modal
 * view in SetupAlert and attach handlers in BindAdditionalButtons. The alerts answer by
 * dispatching exit or resume notifications, while the volume popup saves through VolumeModel.
 * Unbind closes every child popup before the panels are dismissed and Pause(false) is called on
 * the model.
 */
using UnityEngine;

#region Screen Presenter
/// <summary>
/// Presenter responsible for displaying pause screen.
/// </summary>
public class PauseMenuPresenter : ScreenPresenter<GamePlayModel, PauseMenuView>
{
    #region Inspector Members
    /// <summary>
    /// Panel manager that brings the main menu panel in during Go and dismisses panels forwards
    /// during Unbind.
    /// </summary>
    public UIPanelManager m_uiPanelManager;

    /// <summary>
    /// Child popup presenters assigned in the inspector; Unbind closes all three, so none stays
    /// open after the pause screen goes away.
    /// </summary>
    public ExitConfirmationAlertPresenter m_exitConfirmationAlertPresenter;
    public AreYouStillThereAlert          m_areYouThereStillAlertPresenter;
    public VolumeControlsPresenter        m_volumeControlsPresenter;
    #endregion

    #region Member Variables
    /// <summary>
    /// Localization keys looked up through LStr.Get; the resume and exit keys are shared with the
    /// inactivity alert below.
    /// </summary>
    private static string LS_HEADER = "PSTitle";

    private static string LS_BTN_RESUME   = "PSResume";
    private static string LS_BTN_EXIT     = "PSExit";
    private static string LS_BTN_RESTART  = "PSRestart";
    private static string LS_BTN_VOLUME   = "PSVolume";

    private ModalAlertPopupView m_exitConfirmationPopup;
    #endregion
    
    #region Properties

    public override Place Place
    {
        get { return PauseMenuScreen.PLACE; }
    }

    /// <summary>
    /// Fetched from the service locator on every read rather than stored in a field.
    /// </summary>
    public override GamePlayModel Model
    {
        get { return ServiceLocator.Get.GetService<GamePlayModel>(); }
    }
    #endregion

    #region Presenter Overrides
    public override void Go()
    {
        // The view returns null here when no speakers background placement is assigned, so the
        // hide is skipped instead of throwing.
        if( m_view.Bkg != null )
            m_view.Bkg.Hide( false );

        m_view.HeaderLabel.Text              = LStr.Get(LS_HEADER);
        // Joins title and artist with a spaced dash, e.g. title "Song" and artist "Band" give
        // "Song - Band"; the model's Song must be set before Go runs.
        m_view.SongAndArtistHeaderLabel.Text = this.Model.Song.Title + " - " + this.Model.Song.Artist;
        m_view.ResumeButton.Text = LStr.Get(LS_BTN_RESUME);
        m_view.RestartButton.Text = LStr.Get(LS_BTN_RESTART);
        m_view.VolumeButton.Text = LStr.Get(LS_BTN_VOLUME);
        m_view.ExitButton.Text = LStr.Get(LS_BTN_EXIT);
        
        // Going to POP doesn't play the sub-transitions on the way out, so in this case we'll just bring in.
        m_uiPanelManager.BringInImmediate(ScreenMenuManager.PANEL_MAIN_MENU);

        // When the pause came from inactivity, the still-there alert opens on top of the menu
        // straight away.
        if (this.Model.IsPausedForInactivity)
            m_areYouThereStillAlertPresenter.Open();
    }

    /// <summary>
    /// Volume and exit open child popups, while resume and restart only dispatch notifications, so
    /// leaving this screen is left to whoever listens on the bus.
    /// </summary>
    public override void Bind()
    {
        m_view.ResumeButton .SetValueChangedDelegate(OnResumeButtonClicked);
        m_view.RestartButton.SetValueChangedDelegate(OnRestartButtonClicked);
        m_view.VolumeButton .SetValueChangedDelegate(OnVolumeClicked);
        m_view.ExitButton   .SetValueChangedDelegate(OnExitClicked);
    }

    /// <summary>
    /// Popups are closed first so no child alert outlives the panel that hosts it. The model's
    /// Pause(false) runs last, after the resume, restart and exit handlers are cleared.
    /// </summary>
    public override void Unbind()
    {
        m_exitConfirmationAlertPresenter.Close();
        m_volumeControlsPresenter.Close();
        m_areYouThereStillAlertPresenter.Close();

        m_uiPanelManager.DismissImmediate( UIPanelManager.MENU_DIRECTION.Forwards );
        
        m_view.ResumeButton .SetValueChangedDelegate(null);
        m_view.RestartButton.SetValueChangedDelegate(null);
        m_view.ExitButton.SetValueChangedDelegate(null);

        ServiceLocator.Get.GetService<GamePlayModel>().Pause(false);
    }
    #endregion
    
    #region Event Callbacks

    private void OnResumeButtonClicked(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.RESUME_GAME);
    }

    private void OnRestartButtonClicked(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.RESTART_GAME);
    }

    private void OnExitClicked(IUIObject o)
    {
        // Exit is not immediate: it opens the confirmation alert, and that alert's confirm button
        // sends EXIT_GAME.
        m_exitConfirmationAlertPresenter.Open();
    }

    private void OnVolumeClicked(IUIObject o)
    {
        m_volumeControlsPresenter.Open();
    }
    #endregion

}

/// <summary>
/// Screen responsible for viewing Pause Menu
/// </summary>
public class PauseMenuScreen : Place
{
    /// <summary>
    /// The protected constructor means outside code can only use PLACE; "pause_menu" is the
    /// identifier handed to the Place base.
    /// </summary>
    protected PauseMenuScreen() : base("pause_menu") { }
    public static readonly PauseMenuScreen PLACE = new PauseMenuScreen();
}

/// <summary>
/// View holding the controls of the Pause Menu.
/// </summary>
public class PauseMenuView : MBView
{
    #region Inspector Members
    public LLSpritePlacement m_speakersBkg;
    public LLButtonPlacement m_resumeButton;
    public LLButtonPlacement m_volumeButton;
    public LLButtonPlacement m_restartButton;
    public LLButtonPlacement m_exitButton;
    public ModalAlertPopupView m_gameExitConfirmationPopupPrefab;
    public LLLabelPlacement m_headerLabel;
    public LLLabelPlacement m_songAndArtistHeaderLabel;
    #endregion

    #region Public Properties

    /// <summary>
    /// Unlike the other properties, this one tolerates an unassigned placement and returns null,
    /// which Go checks for.
    /// </summary>
    public PackedSprite Bkg
    {
        get { return m_speakersBkg != null ? m_speakersBkg.ManagedObject : null; }
    }

    public ModalAlertPopupView GameExitConfirmationPopupPrefab
    {
        get { return m_gameExitConfirmationPopupPrefab; }
    }

    public SpriteText HeaderLabel
    {
        get { return m_headerLabel.ManagedObject; }
    }

    public SpriteText SongAndArtistHeaderLabel
    {
        get { return m_songAndArtistHeaderLabel.ManagedObject; }
    }

    public UIButton ResumeButton
    {
        get { return m_resumeButton.ManagedObject; }
    }

    public UIButton VolumeButton
    {
        get { return m_volumeButton.ManagedObject; }
    }

    public UIButton RestartButton
    {
        get { return m_restartButton.ManagedObject; }
    }

    public UIButton ExitButton
    {
        get { return m_exitButton.ManagedObject; }
    }
    #endregion

    #region MBView Members
    public override void Reset()
    {
    }
    #endregion
}
#endregion

#region Are You Still There Alert
/// <summary>
/// Presenter used when the game was paused for inactivity.
/// </summary>
public class AreYouStillThereAlert : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{
    #region Member Variables
    /// <summary>
    /// The resume and exit button keys match the pause menu's own, so both screens show the same
    /// button words.
    /// </summary>
    private static string LS_TITLE      = "ADAreYouThereTitle";
    private static string LS_MSG        = "ADAreYouThereMessage";
    private static string LS_BTN_RESUME = "PSResume";
    private static string LS_BTN_EXIT   = "PSExit";
    #endregion

    #region Screen Presenter Overrides
    protected override void SetupAlert()
    {
        m_view.HeaderLabel .Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        // The cancel slot is the Exit action and the confirm slot is Resume; BindAdditionalButtons
        // maps the handlers the same way.
        m_view.CancelButton.Text = LStr.Get(LS_BTN_EXIT);
        m_view.ConfirmButton.Text = LStr.Get(LS_BTN_RESUME);
    }
    #endregion

    #region Event Callbacks

    private void OnExitClicked(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.EXIT_GAME);
    }

    /// <summary>
    /// Sends a resume notification distinct from the pause menu's RESUME_GAME, so listeners can
    /// tell an answer to the inactivity check from an ordinary resume.
    /// </summary>
    private void OnResumeClicked(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.RESUME_GAME_STILL_HERE);
    }

    #endregion

    #region Abstract Member Overrides
    protected override void BindAdditionalButtons()
    {
        m_view.CancelButton.SetValueChangedDelegate(OnExitClicked);
        m_view.ConfirmButton.SetValueChangedDelegate(OnResumeClicked);
    }
    #endregion
}
#endregion

#region Pause Menu Exit Confirmation
// ------------------------------------------------
// PauseMenu.cs
// ------------------------------------------------

/// <summary>
/// Presenter used with Exiting the Game in the Pause Menu.
/// </summary>
public class ExitConfirmationAlertPresenter : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{
    #region Member Variables
    private static string LS_TITLE = "PSTitle2";
    private static string LS_MSG   = "PSConfirmQuiting";
    #endregion

    #region Screen Presenter Overrides
    /// <summary>
    /// Cancel and OK take the shared alert keys from LStr rather than keys of this alert's own.
    /// </summary>
    protected override void SetupAlert()
    {
        m_view.HeaderLabel .Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_CANCEL);
        m_view.ConfirmButton.Text = LStr.Get(LStr.ALERT_OK);
    }

#endregion

    #region Event Callbacks

    private void OnExitConfirm(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.EXIT_GAME);
    }

    #endregion

    #region Abstract Member Overrides
    /// <summary>
    /// Only the confirm button gets a handler here; this class attaches nothing to the cancel
    /// button.
    /// </summary>
    protected override void BindAdditionalButtons()
    {
        m_view.ConfirmButton.SetValueChangedDelegate(OnExitConfirm);
    }
    #endregion
}


/// <summary>
/// View Component specific to Ending a Game... mostly just a place to
/// hold and define all of these member variables, which will be presented to.
/// </summary>
public class GameExitConfirmationPopup : MBView
{
    #region Inspector Members
    /// <summary>
    /// Plain references set in the inspector, returned as they are by the properties below with no
    /// placement unwrapping.
    /// </summary>
    public UIButton m_cancelButton;
    public UIButton m_confirmButton;
    public SpriteText m_messageLabel;
    #endregion

    #region Public Properties

    public UIButton CancelButton
    {
        get { return m_cancelButton; }
    }

    public UIButton ConfirmButton
    {
        get { return m_confirmButton; }
    }

    public SpriteText MessageLabel
    {
        get { return m_messageLabel; }
    }
    #endregion

    #region MBView Members
    public override void Reset()
    {
    }

    /// <summary>
    /// SetActiveRecursively switches the popup's GameObject and all of its children on or off
    /// together.
    /// </summary>
    public void ShowHidePopup(bool showHide)
    {
        this.gameObject.SetActiveRecursively(showHide);
    }
    #endregion
}
#endregion

#region Volume Controls Popup
// ------------------------------------------------
// PauseMenu.cs
// ------------------------------------------------

/// <summary>
/// Presenter used with the Pause Menu Volume Controls.
/// </summary>
public class VolumeControlsPresenter : GenericModalAlertPopupPresenter<VolumeModel, VolumeControlsView>
{
    #region Member Variables
    /// <summary>
    /// The title reuses the pause menu's volume button key, so the popup's title matches the button
    /// that opened it.
    /// </summary>
    private static string LS_TITLE = "PSVolume";
    private static string LS_SAVE_BTN = "SHApproveButton";
    #endregion

    #region Inspector Properties
    /// <summary>
    /// Audio source handed to AdjustVolumeAndSave together with the slider value when the user
    /// saves.
    /// </summary>
    public AudioSource m_audioSource;

    #endregion

    #region Screen Presenter Properties
    public override VolumeModel Model
    {
        get { return ServiceLocator.Get.GetService<VolumeModel>(); }
    }
    #endregion
    
    #region Screen Presenter Overrides
    /// <summary>
    /// The slider is loaded from the model's stored volume here, before any handler is attached.
    /// </summary>
    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.Slider.Value     = Model.Volume;
        // The cancel button is relabelled with the approve key and serves as the save button; no
        // confirm text is set.
        m_view.CancelButton.Text = LStr.Get( LS_SAVE_BTN );
    }

    #endregion

    #region Abstract Member Overrides
    protected override void BindAdditionalButtons()
    {
        m_view.CancelButton.SetValueChangedDelegate(OnSaveClicked);
    }
    #endregion

    /// <summary>
    /// Reads the slider value at click time and passes it with m_audioSource to
    /// AdjustVolumeAndSave, then closes the popup, so saving and closing happen in one click.
    /// </summary>
    void OnSaveClicked(IUIObject o)
    {
        this.Model.AdjustVolumeAndSave(m_audioSource, m_view.Slider.Value);
        Close();
    }
}


/// <summary>
/// View Component specific to Volume Controls Popup... mostly just a place to
/// hold and define all of these member variables, which will be presented to.
/// </summary>
public class VolumeControlsView : MBModalAlertPopupView
{
    public UISlider m_slider;

    /// <summary>
    /// Because Start may run on first read, SetupAlert's write to Slider.Value lands on a slider
    /// that has already started.
    /// </summary>
    public UISlider Slider
    {
        get
        {
            //NB:: We are getting tricky for speed.
            // Proper way to enable is with Start() and wait for Update()
            if (m_slider != null && !m_slider.Started)
            {
                m_slider.Start();
            }
            return m_slider;
        }
    }
}

#endregion
