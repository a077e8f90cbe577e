/*
 * Alert shown when an account export fails: the header and message come from fixed localization
 * keys, the cancel button carries the OK label, and the model is never read.
 */
using UnityEngine;

public class ExportFailedAlertPresenter : GenericModalAlertPopupPresenter<SongDownloadError, MBModalAlertPopupView>
{    
    private const string LS_FAIL_HEADER = "TAIServerAlertTitle";
    private const string LS_FAIL_MESSAGE = "TAIServerAlertMessage";
    
    protected override void SetupAlert ()
    {
        m_view.HeaderLabel.Text = LStr.Get (LS_FAIL_HEADER);
        
        m_view.MessageLabel.Text = LStr.Get (LS_FAIL_MESSAGE);
        m_view.CancelButton.Text = LStr.Get (LStr.ALERT_OK);
    }
}
