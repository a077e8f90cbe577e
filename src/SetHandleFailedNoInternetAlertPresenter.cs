/*
 * Error alert for a handle set that failed with no internet connection, with localized title and
 * message and an OK button.
 */
using UnityEngine;

public class SetHandleFailedNoInternetAlertPresenter : TWSErrorAlertPopupPresenter
{
    private static string LS_TITLE = "SHNoInternetConnectionAlertTitle";
    private static string LS_MSG = "SHNoInternetConnectionAlertMessage";

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
