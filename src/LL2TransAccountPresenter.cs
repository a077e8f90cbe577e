/*
 * Runs the transfer account screen, which offers importing an account on another screen or
 * exporting this one. Setup fills the player info bar and the localized labels. Binding checks
 * server reachability and listens for export success and error notifications. Export first opens a
 * confirmation alert; on a success notification all library songs and every PlayerPrefs entry are
 * deleted before the success alert opens. Unbinding removes the listeners and delegates and closes
 * all three export alerts.
 */
using UnityEngine;

public class LL2TransAccountPresenter: SongMgmtScreenPresenter<DefaultModel, TransAccountView>
{
    /// <summary>
    /// Localization keys passed to LStr.Get for the screen title, button texts and descriptions.
    /// </summary>
    private const string LS_TITLE = "PMTransferAccountTitle";
    private const string LS_BTN_IMPORT="TAMSImportButton";
    private const string LS_BTN_EXPORT = "TAMSExportButton";
    private const string LS_IMPORT_DESC = "TAMSImportDesc";
    private const string LS_EXPORT_DESC = "TAMSExportDesc";


    public LL2PlayerInfoPresenter m_playerInfoBar;
    public ExportConfirmAlertPresenter m_exportConfirmAlertPresenter;
    public ExportFailedAlertPresenter m_exportFailedAlertPresenter;
    public ExportSuccessAlertPresenter m_exportSuccessAlertPresenter;

    public override Place Place
    {
        get
        {
            return TransAccountScreen.PLACE;
        }
    }

    protected override int ScreenPanelIndex
    {
        get
        {
            return ScreenMenuManager.PANEL_TRANSFER_ACCOUNT;
        }
    }

    protected override bool DisplaysLogo
    {
        get
        {
            // hide that sucker.
            return false;
        }
    }

    protected override void ScreenGoSetup()
    {
        LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        playerInfoModel.ScreenTitle = LStr.Get(LS_TITLE); 
        m_playerInfoBar.GoWith(playerInfoModel);
        m_playerInfoBar.ReportInternetDrops = true;

        m_view.Bkg.Hide(false);

        //import stuff
        m_view.ImportLabel.Text = LStr.Get(LS_IMPORT_DESC);
        m_view.ImportButton.Text = LStr.Get(LS_BTN_IMPORT);

        //export stuff
        m_view.ExportLabel.Text = LStr.Get(LS_EXPORT_DESC);
        m_view.ExportButton.Text = LStr.Get(LS_BTN_EXPORT);
    }

    protected override void ScreenGoLoaded()
    {
    }

    protected override void ScreenBind()
    {

        //checking internet before potential lockout
        if (!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
        {
            // The network failure path runs before the listeners and button delegates are set, and
            // binding still continues after it.
            OnModelLoadFailNetwork();
        }

        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR, ExportTransferFailed);
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, ExportTransferSuccess);

        m_view.ImportButton.SetValueChangedDelegate(OnImportClicked);
        m_view.ExportButton.SetValueChangedDelegate(OnExportClicked);
    }

    protected override void ScreenUnbind()
    {
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR, ExportTransferFailed);
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, ExportTransferSuccess);

//unbind lists
        m_playerInfoBar.Unbind();
        //import stuff
        m_view.ImportButton.SetValueChangedDelegate(null);
        //export stuff
        m_view.ExportButton.SetValueChangedDelegate(null);

        // All three export alerts are closed so none stays open after the screen unbinds.
        m_exportConfirmAlertPresenter.Close();
        m_exportFailedAlertPresenter.Close();
        m_exportSuccessAlertPresenter.Close();
    }

    private void OnImportClicked(IUIObject o)
    {
        // Import is handled on its own screen, so this only navigates there.
        GoToPlace(TransAccountImportScreen.PLACE);
    }

    private void OnExportClicked(IUIObject o)
    {
        // Export does not start here; this only opens the confirmation alert.
        m_exportConfirmAlertPresenter.Open();
    }

    private void ExportTransferSuccess(Notification n)
    {
        string exportCode = n.Body as string;

        // After a successful export the local song library is deleted, and PlayerPrefs.DeleteAll
        // removes every stored preference, not only ones for this screen.
        ServiceLocator.Get.GetService<SongLibraryModel>().DeleteAllSongs();
        PlayerPrefs.DeleteAll();
        // The code from the notification body is shown in the success alert.
        m_exportSuccessAlertPresenter.Open(new TWSError(ErrorType.NONE, exportCode));
    }

    private void ExportTransferFailed(Notification n)
    {
        m_exportFailedAlertPresenter.Open();
    }
}
