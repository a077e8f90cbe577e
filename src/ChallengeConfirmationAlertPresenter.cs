/// <summary>
/// Popup asking the player to accept a challenge; its header shows the challenger's name.
/// </summary>
public class ChallengeConfirmationAlertPresenter :
    GenericModalAlertPopupPresenter<
        MultiplayerChallengeModel,
        MBModalAlertPopupView>
{
    protected override void BindAdditionalButtons()
    {
        m_view.ConfirmButton.SetValueChangedDelegate(OnAccept);
    }

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = Model.Challenge.Data.Name;
        m_view.MessageLabel.Text = "Think you can beat me at " +
            Model.Song.Title + "?";
        m_view.ConfirmButton.Text = "Accept";
    }

    /// <summary>
    /// The popup closes before Accept runs, since Accept may raise the not-owned popup or start
    /// play.
    /// </summary>
    private void OnAccept(IUIObject o)
    {
        Close();
        Model.Accept();
    }
}
