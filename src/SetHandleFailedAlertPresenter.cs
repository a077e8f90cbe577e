/*
 * Error alert for a failed handle set, with localized title and message and an OK cancel button.
 */
using UnityEngine;

public class SetHandleFailedAlertPresenter : TWSErrorAlertPopupPresenter
{
    private static string LS_TITLE = "SHSetFailureAlertTitle";
    private static string LS_MSG = "SHSetFailureAlertMessage";

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
