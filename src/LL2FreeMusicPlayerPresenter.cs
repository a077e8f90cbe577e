/*
 * Shows the free music player screen. It titles the info bar and turns on internet-drop reporting.
 * It also shows the background, sets the header at character size 0.7 and wraps the description to
 * 80% of the screen width. Each bind checks LL server reachability and calls the network-failure
 * handler when the server cannot be reached. The download button is wired either way and opens a
 * market page.
 */
using UnityEngine;

public class LL2FreeMusicPlayerPresenter : SongMgmtScreenPresenter<DefaultModel, FreeMusicPlayerView> {
    private static string LS_TITLE = "TWMFreeMPTitle";
    private static string LS_DESC = "TWMDescLabel";

    public LL2PlayerInfoPresenter m_playerInfoBar;
    public ScreenModel m_screenModel;

    //override properties
    public override Place Place { get { return FreeMusicPlayerScreen.PLACE; } }

    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_FREE_MUSIC_PLAYER; } }

    protected override void ScreenGoSetup() {

        LL2PlayerInfoModel info = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        info.ScreenTitle = LStr.Get(LS_TITLE);
        m_playerInfoBar.GoWith(info);
        
        //needs internet, enable reporting drops
        m_playerInfoBar.ReportInternetDrops = true;

        m_view.Bkg.Hide(false);
        // On a 1024-wide screen, for example, the message wraps at 819.2.
        m_view.MessageLabel.maxWidth = m_screenModel.ScreenWidth * 0.8f;
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.HeaderLabel.SetCharacterSize(0.7f);
        m_view.MessageLabel.Text = LStr.Get(LS_DESC);
    }

    protected override bool DisplaysLogo { get { return false; } }

    protected override void ScreenGoLoaded() {
    } // ScreenGoLoaded

    protected override void ScreenBind() {
        // The check runs on every bind, before the button is wired; the button is still wired when
        // the check fails.
        if(!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) {
            this.OnModelLoadFailNetwork();
        }
        m_view.DownloadButtonAndroid.SetValueChangedDelegate(OnDownloadButtonClicked);
    }

    protected override void ScreenUnbind() {
        m_playerInfoBar.Unbind();
        m_view.DownloadButtonAndroid.SetValueChangedDelegate(null);
    }

    private void OnDownloadButtonClicked(IUIObject o) {
        Application.OpenURL("https://market.android.com/details?id=com.quavovel.lyricplayer.android");
    }
}
