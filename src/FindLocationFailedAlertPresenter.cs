/*
 * Fills the modal alert shown when finding a location fails: header, message and an OK-labelled
 * cancel button, each text taken from LStr.
 */
using UnityEngine;

public class FindLocationFailedAlertPresenter : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{
    private static string LS_TITLE = "LocationMNoConnectionTitle";
    private static string LS_MSG = "LocationMNoConnectionMessage";


    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
