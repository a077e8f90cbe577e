/*
 * Presents the credits screen without the logo. On load it shows the overlay with an 80% alpha
 * white tint and the clip mask in full white, fills the header and credits from localized strings
 * and starts the scroll animation. Unbind stops the scrolling, and Bind wires nothing.
 */
using UnityEngine;

public class GameCreditsPresenter : SongMgmtScreenPresenter<DefaultModel, GameCreditsView>
{
    public ScreenModel m_screenModel;

    public override Place Place
    {
        get { return GameCreditsScreen.PLACE; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_GAME_CREDITS; }
    }

    private static string LS_HEADER = "CSGameCreditsTitle";
    private static string LS_CREDITS = "CSGameCredits";

    protected override void ScreenGoLoaded()
    {
        m_view.BlackOverlay.Hide(false);
        // White with alpha 0.8 leaves the overlay sprite's own colours untinted but partly
        // see-through.
        m_view.BlackOverlay.SetColor(new Color(1f, 1f, 1f, .8f));
        m_view.BlackClipMask.Hide(false);
        m_view.BlackClipMask.SetColor(Color.white);
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
        m_view.CreditsLabel.Text = LStr.Get(LS_CREDITS);
        // Scrolling starts only once the credits text is in place.
        m_view.ScrollTextAnimation.Scroll(true);
    }

    protected override void ScreenBind()
    {
        // NA
    }

    protected override void ScreenUnbind()
    {
        m_view.ScrollTextAnimation.Scroll(false);
    }
}
