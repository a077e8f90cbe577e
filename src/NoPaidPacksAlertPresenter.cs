/*
 * Tells the player that no paid song packs are available, using a localized title and message.
 * Pressing OK navigates to the song selection screen before the alert closes.
 */
using UnityEngine;

public class NoPaidPacksAlertPresenter : TWSErrorAlertPopupPresenter
{
    private static string LS_TITLE = "MSNoPaidStorePacksTitle";
    private static string LS_MSG = "MSNoPaidStorePacksMessage";

    protected override void SetupAlert ()
    {
        m_view.HeaderLabel.Text = LStr.Get (LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get (LS_MSG);
        m_view.CancelButton.Text = LStr.Get (LStr.ALERT_OK);
    }

    protected override void OnCancelButtonClicked (IUIObject o)
    {
        ServiceLocator.Get.GetService<AppController>().GoToPlace (SongSelectionScreen.PLACE);
        Close();
    }
}
