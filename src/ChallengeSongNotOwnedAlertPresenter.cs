/// <summary>
/// Modal alert shown when a challenge's song is missing from the player's library: it names the
/// song in its message, and its confirm button closes the popup, then sends the app controller to
/// the store screen.
/// </summary>
public class ChallengeSongNotOwnedAlertPresenter :
    GenericModalAlertPopupPresenter<
        MultiplayerChallengeModel,
        MBModalAlertPopupView>
{
    protected override void BindAdditionalButtons()
    {
        m_view.ConfirmButton.SetValueChangedDelegate(OnConfirm);
    }

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = "New Song";
        m_view.MessageLabel.Text = "You Don't Own " +
            Model.Song.Title + ". Do you want to get it?";
        m_view.ConfirmButton.Text = "Get Song";
    }

    private void OnConfirm(IUIObject o)
    {
        Close();
        ServiceLocator.Get.GetService<AppController>().GoToPlace(StoreScreen.PLACE);
    }
}
