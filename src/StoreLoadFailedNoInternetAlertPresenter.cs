/// <summary>
/// Fills an error alert with the store's localized no-internet title, message and OK text; pressing
/// cancel sends the app to the song selection screen and then closes the alert.
/// </summary>
public class StoreLoadFailedNoInternetAlertPresenter : TWSErrorAlertPopupPresenter {

  protected override void SetupAlert() {
    m_view.HeaderLabel.Text = LStr.Get(LStr.MUSIC_STORE_NO_INTERNET_ALERT_TITLE);
    m_view.MessageLabel.Text = LStr.Get(LStr.MUSIC_STORE_NO_INTERNET_ALERT_MSG);
    m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
  }

  protected override void OnCancelButtonClicked(IUIObject o) {
    ServiceLocator.Get.GetService<AppController>().GoToPlace(SongSelectionScreen.PLACE);
    Close();
  }
}
