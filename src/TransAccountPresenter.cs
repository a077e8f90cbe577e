/*
 * Runs the account transfer hub screen, which offers an import action and an export action. Import
 * navigates to the import screen. Export first opens a confirmation alert, and that alert's
 * confirm button starts the export. This presenter listens on the bus for the export result. On
 * success it wipes the local songs and every PlayerPrefs entry, then shows the returned code; on
 * failure it opens the failure alert. ScreenUnbind removes the listeners and button delegates and
 * closes all three alerts.
 */
using UnityEngine;

public class TransAccountPresenter : SongMgmtScreenPresenter<DefaultModel, TransAccountView>
{
    public ExportConfirmAlertPresenter m_exportConfirmAlertPresenter;
    public ExportFailedAlertPresenter m_exportFailedAlertPresenter;
    public ExportSuccessAlertPresenter m_exportSuccessAlertPresenter;
    
    private const string LS_TITLE = "PMTransferAccountTitle";
    private const string LS_BTN_IMPORT = "TAMSImportButton";
    private const string LS_BTN_EXPORT = "TAMSExportButton";
    private const string LS_IMPORT_DESC = "TAMSImportDesc";
    private const string LS_EXPORT_DESC = "TAMSExportDesc";
    
    #region GenericViewComponentPresenter overrides
    
    public override Place Place { get { return TransAccountScreen.PLACE; } }
    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_TRANSFER_ACCOUNT; } }
    protected override bool DisplaysLogo { get { return false; } }
    
    protected override void ScreenGoSetup ()
    {
        m_view.Bkg.Hide (false);
        m_view.ImportLabel.Text = LStr.Get (LS_IMPORT_DESC);
        m_view.ImportButton.Text = LStr.Get (LS_BTN_IMPORT);
        m_view.ExportLabel.Text = LStr.Get (LS_EXPORT_DESC);
        m_view.ExportButton.Text = LStr.Get (LS_BTN_EXPORT);
    }
    
    protected override void ScreenGoLoaded ()
    {
    }
    
    protected override void ScreenBind ()
    {
        NotificationBus.Get.RegisterListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR, new NotificationTypeListener( ExportTransferFailed ) );
        NotificationBus.Get.RegisterListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, new NotificationTypeListener( ExportTransferSuccess ) );
        m_view.ImportButton.SetValueChangedDelegate (OnImportClicked);
        m_view.ExportButton.SetValueChangedDelegate (OnExportClicked);
    }
    
    protected override void ScreenUnbind ()
    {
        NotificationBus.Get.RemoveListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR, new NotificationTypeListener( ExportTransferFailed ) );
        NotificationBus.Get.RemoveListener<LLNotifications>( LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, new NotificationTypeListener( ExportTransferSuccess ) );
        m_view.ImportButton.SetValueChangedDelegate (null);
        m_view.ExportButton.SetValueChangedDelegate (null);
        m_exportConfirmAlertPresenter.Close();
        m_exportFailedAlertPresenter.Close();
        m_exportSuccessAlertPresenter.Close();
    }
    
    #endregion GenericViewComponentPresenter overrides
    
    #region button responses
    
    private void OnImportClicked (IUIObject o)
    {
        // GoToPlace is called on this presenter itself, unlike the AppController calls elsewhere.
        GoToPlace (TransAccountImportScreen.PLACE);
    }
    
    private void OnExportClicked (IUIObject o)
    {
        m_exportConfirmAlertPresenter.Open();
    }

    #endregion button responses

    #region notification responses
    
    private void ExportTransferSuccess (Notification n)
    {
        // A body that is not a string leaves code null, and that null becomes the success alert's
        // header.
        var code = n.Body as string;
        
        // clear all local songs
        var songLibraryModel = ServiceLocator.Get.GetService<SongLibraryModel>();
        songLibraryModel.DeleteAllSongs();
        // PlayerPrefs.DeleteAll also clears FirstRunTutorial, so on a device build the next
        // TutorialManager.Start takes the first-run branch again.
        PlayerPrefs.DeleteAll();
                        
        // ExportSuccessAlertPresenter shows Message as its header, so the code is wrapped in a
        // TWSError with ErrorType.NONE.
        m_exportSuccessAlertPresenter.Open (new TWSError(ErrorType.NONE, code));
    }
    
    private void ExportTransferFailed (Notification n)
    {
        // Opened without a model; the failure alert only uses fixed text.
        m_exportFailedAlertPresenter.Open();
    }

    #endregion notification responses
}
