/*
 * Asks the player to confirm an account export. SetupAlert fills the header, the message and the
 * yes/no labels from localization keys. Only the confirm button gets a handler here; it starts the
 * export on the transfer-account service and then closes the popup.
 */
using UnityEngine;

public class ExportConfirmAlertPresenter : GenericModalAlertPopupPresenter<DefaultModel, MBModalAlertPopupView>
{    
    private const string LS_EXPORT_HEADER = "TAMExportYourAccountAlertTitle";
    private const string LS_EXPORT_MESSAGE = "TAMExportYourAccountAlertMessage";
    private const string LS_ALERT_YES = "alertYES";
    private const string LS_ALERT_NO = "alertNO";

    protected override void SetupAlert ()
    {
        m_view.HeaderLabel.Text = LStr.Get (LS_EXPORT_HEADER);
        
        // Sets character size 0.25 and line spacing 0.9 on the message label before its text is
        // assigned.
        m_view.MessageLabel.SetCharacterSize (0.25f);
        m_view.MessageLabel.SetLineSpacing (0.9f);
        
        m_view.MessageLabel.Text = LStr.Get (LS_EXPORT_MESSAGE);
        m_view.ConfirmButton.Text = LStr.Get (LS_ALERT_YES);
        m_view.CancelButton.Text = LStr.Get (LS_ALERT_NO);
        m_view.ConfirmButton.SetValueChangedDelegate (OnConfirmExport);
    }
    
    private void OnConfirmExport(IUIObject o)
    {
        ServiceLocator.Get.GetService<TransferAccountModel>().ExportAccount();
        Close();
    }
}
