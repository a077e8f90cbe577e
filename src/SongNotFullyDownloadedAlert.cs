/*
 * Sets the error alert's header, message and cancel-button text to localized strings looked up by
 * fixed keys.
 */
using UnityEngine;

public class SongNotFullyDownloadedAlert : TWSErrorAlertPopupPresenter {

  private static string LS_TITLE = "SSSongDownloadingTitle";
  private static string LS_MSG = "SSSongDownloadingMessage";

  protected override void SetupAlert() {
    m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
    m_view.MessageLabel.Text = LStr.Get(LS_MSG);
    m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
  }
}
