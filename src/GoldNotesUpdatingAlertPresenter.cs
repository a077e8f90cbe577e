/*
 * Alert shown with localized title and message about gold notes updating; the text uses no model
 * data.
 */
using UnityEngine;

public class GoldNotesUpdatingAlertPresenter : GenericModalAlertPopupPresenter<GoldNotePackModel, MBModalAlertPopupView>
{
    private static string LS_TITLE = "InAppUpdatingGoldNotesTitle";
    private static string LS_MSG = "InAppUpdatingGoldNotesMessage";

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
    }
}
