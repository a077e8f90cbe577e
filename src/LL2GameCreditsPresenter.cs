/*
 * Shows the game credits screen, with all setup done in ScreenGoLoaded. That method titles the
 * info bar and shows the overlay tinted white at 0.8 alpha. It also shows the clip mask in white,
 * sets the credits text and starts the scroll animation. Unbind stops the scroll before unbinding
 * the info bar.
 */
using UnityEngine;

public class LL2GameCreditsPresenter : SongMgmtScreenPresenter<DefaultModel, GameCreditsView> {
    private static string LS_TITLE = "CSGameCreditsTitle";
    private static string LS_CREDITS = "CSGameCredits";

    public ScreenModel m_screenModel;
    public LL2PlayerInfoPresenter m_playerInfoBar;

    //override properties
    public override Place Place { get { return GameCreditsScreen.PLACE; } }

    protected override bool DisplaysLogo { get { return false; } }

    protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_GAME_CREDITS; } }

    protected override void ScreenGoLoaded() {
        LL2PlayerInfoModel info = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        info.ScreenTitle = LStr.Get(LS_TITLE);
        m_playerInfoBar.GoWith(info);

        m_view.BlackOverlay.Hide(false);
        // The tint is white with alpha 0.8, not black.
        m_view.BlackOverlay.SetColor(new Color(1,1,1,0.8f));

        m_view.BlackClipMask.Hide(false);
        m_view.BlackClipMask.SetColor(Color.white);

        m_view.CreditsLabel.Text = LStr.Get(LS_CREDITS);
        m_view.ScrollTextAnimation.Scroll(true);
    } // ScreenGoLoaded

    protected override void ScreenBind() {
    } // ScreenBind

    protected override void ScreenUnbind() {
        m_view.ScrollTextAnimation.Scroll(false);
        m_playerInfoBar.Unbind();
    } // ScreenUnbind
}
