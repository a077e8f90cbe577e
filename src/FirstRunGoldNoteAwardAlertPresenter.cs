/*
 * Fills a modal alert with localized header, message and OK-button text; the message label's
 * character size and line spacing are set before any text is assigned.
 */
using UnityEngine;

public class FirstRunGoldNoteAwardAlertPresenter : GenericModalAlertPopupPresenter<DefaultModel, MBModalAlertPopupView> {

  private static string LS_TITLE = "MSCongrats";
  private static string LS_MSG = "MSWon10GN";

  protected override void SetupAlert() {
    m_view.MessageLabel.SetCharacterSize(0.25f);
    m_view.MessageLabel.SetLineSpacing(1f);

    m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
    string msg = LStr.Get(LS_MSG);
    m_view.MessageLabel.Text = msg;
    m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
  }
}
