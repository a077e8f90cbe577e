/*
 * Presents a screen that shows a localized title and description and, when the Android download
 * button is pressed, opens a store page through Application.OpenURL. Setup sizes and fills the
 * labels. Bind attaches the click handler and Unbind detaches it, so the handler only fires
 * between those two calls.
 */
using UnityEngine;

public class FreeMusicPlayerPresenter : SongMgmtScreenPresenter<DefaultModel, FreeMusicPlayerView>
{
    public ScreenModel m_screenModel;

    public override Place Place
    {
        get { return FreeMusicPlayerScreen.PLACE; }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_FREE_MUSIC_PLAYER; }
    }

    private static string LS_TITLE = "TWMFreeMPTitle";
    private static string LS_DESC = "TWMDescLabel";

    protected override void ScreenGoSetup()
    {
        // The message wraps at 80% of the screen width; for example, a 1000-unit-wide screen gives
        // a wrap width of 800.
        m_view.MessageLabel.maxWidth = m_screenModel.ScreenWidth * 0.8f;
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        // The header character size is set after its text is assigned.
        m_view.HeaderLabel.SetCharacterSize(0.7f);
        m_view.MessageLabel.Text = LStr.Get(LS_DESC);
    }

    protected override void ScreenGoLoaded()
    {
        // NA
    }

    protected override void ScreenBind()
    {
        m_view.DownloadButtonAndroid.SetValueChangedDelegate(OnDownloadButtonClicked);
    }

    protected override void ScreenUnbind()
    {
        m_view.DownloadButtonAndroid.SetValueChangedDelegate(null);
    }

    private void OnDownloadButtonClicked(IUIObject o)
    {
        Application.OpenURL("https://market.android.com/details?id=com.quavovel.lyricplayer.android");
    }
}
