/*
 * Screen presenter for the multiplayer challenges list. Its Model getter adds a
 * MultiplayerChallengesModel component on first access and reuses it afterwards. Setup unloads
 * that model and titles the shared player info bar; once loaded, the list presenter is started
 * with the model. While bound, it listens on the notification bus for requests to confirm a
 * challenge and for reports that a challenge's song isn't owned, and opens the matching alert with
 * the challenge model carried in the notification body.
 */
using UnityEngine;

public class LL2MultiplayerChallengesPresenter :
    SongMgmtScreenPresenter<
        MultiplayerChallengesModel,
        LL2MultiplayerChallengesView>
{
    private const string LS_TITLE = "MPCTitle";

    public LL2PlayerInfoPresenter m_playerInfoBar;
    public MultiplayerChallengesListPresenter m_listPresenter;
    public ChallengeSongNotOwnedAlertPresenter m_challengeSongNotOwnedAlertPresenter;
    public ChallengeConfirmationAlertPresenter m_challengeConfirmationAlertPresenter;

    /// <summary>
    /// Cached by the Model getter; null until the first read.
    /// </summary>
    private MultiplayerChallengesModel m_mcModel;


    // Class Properties

    public override Place Place
    {
        get { return MultiplayerChallengesScreen.PLACE; }
    }

    public override MultiplayerChallengesModel Model
    {
        get
        {
            if (m_mcModel == null)
            {
                // Added as a component on this game object rather than constructed, since the
                // model loads through StartCoroutine, which needs a MonoBehaviour host.
                m_mcModel = gameObject.AddComponent<
                    MultiplayerChallengesModel>();
            }
            return m_mcModel;
        }
    }


    // IScreenPresenter Methods

    protected override int ScreenPanelIndex
    {
        get { return (int)SongBookSecondaryScreenPanels.CHALLENGES; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
        // DoUnload sets the challenge list to null, so challenges left from an earlier visit are
        // cleared before ScreenGoLoaded hands the model to the list presenter.
        Model.Unload();

        LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.
            GetService<LL2PlayerInfoModel>();
        playerInfoModel.ScreenTitle = LStr.Get(LS_TITLE);

        m_playerInfoBar.GoWith(playerInfoModel);
    }

    protected override void ScreenGoLoaded()
    {
        m_listPresenter.GoWith(Model);
    }

    protected override void ScreenBind()
    {
        NotificationBus.Get.RegisterListener<MultiplayerChallengeNotifications>(
            MultiplayerChallengeNotifications.REQUEST_CONFIRM_ACCEPT,
            new NotificationTypeListener(OnRequestConfirmAccept));
        NotificationBus.Get.RegisterListener<MultiplayerChallengeNotifications>(
            MultiplayerChallengeNotifications.CHALLENGE_SONG_NOT_OWNED,
            new NotificationTypeListener(OnChallengeSongNotOwned));
    }

    protected override void ScreenUnbind()
    {
        m_playerInfoBar.Unbind();
        m_listPresenter.Unbind();
        m_challengeConfirmationAlertPresenter.Close();
        m_challengeSongNotOwnedAlertPresenter.Close();

        NotificationBus.Get.RemoveListener<MultiplayerChallengeNotifications>(
            MultiplayerChallengeNotifications.REQUEST_CONFIRM_ACCEPT,
            new NotificationTypeListener(OnRequestConfirmAccept));
        NotificationBus.Get.RemoveListener<MultiplayerChallengeNotifications>(
            MultiplayerChallengeNotifications.CHALLENGE_SONG_NOT_OWNED,
            new NotificationTypeListener(OnChallengeSongNotOwned));
    }

    /// <summary>
    /// Besides the base reset, also resets the list and closes both alerts, so neither popup
    /// outlives a reset.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        m_listPresenter.Reset();
        m_challengeConfirmationAlertPresenter.Close();
        m_challengeSongNotOwnedAlertPresenter.Close();
    }

    private void OnRequestConfirmAccept(Notification n)
    {
        // The as cast gives null when the body isn't a MultiplayerChallengeModel, and that null is
        // passed on to Open.
        var model = n.Body as MultiplayerChallengeModel;
        m_challengeConfirmationAlertPresenter.Open(model);
    }

    private void OnChallengeSongNotOwned(Notification n)
    {
        var model = n.Body as MultiplayerChallengeModel;
        m_challengeSongNotOwnedAlertPresenter.Open(model);
    }
}
