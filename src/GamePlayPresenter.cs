/*
 * Drives the gameplay screen by forwarding song control to a LyricGameEngine and turning the pause
 * button into a notification. Bind wires the pause button and deactivates the game. Go brings in
 * panel 0 at once, reactivates the game, and then starts or resumes the song. Unbind clears the
 * handler and deactivates the engine's whole object tree. The model is fetched from the service
 * locator on each access.
 */
using UnityEngine;

public class GamePlayPresenter : ScreenPresenter<GamePlayModel, GamePlayView>
{
    public UIPanelManager m_uiPanelManager;

    public LyricGameEngine m_lyricGameEngine;

    private static int PANEL_IX = 0;

    public override Place Place
    {
        get { return GamePlayScreen.PLACE; }
    }

    public override GamePlayModel Model
    {
        get { return ServiceLocator.Get.GetService<GamePlayModel>(); }
    }

    public void StopSong()
    {
        m_lyricGameEngine.StopSong();
    }

    public void PauseSong()
    {
        m_lyricGameEngine.PauseSong();
    }

    public void ResumeSong()
    {
        m_lyricGameEngine.ResumeSong();
    }

    public override void Go()
    {
        m_uiPanelManager.BringInImmediate(PANEL_IX);
        m_lyricGameEngine.ActivateGame(true);

        // A stopped engine starts the song from the beginning; any other state, such as paused, is
        // resumed instead.
        if (m_lyricGameEngine.IsStopped)
        {
            m_lyricGameEngine.StartSong();
        }
        else // resume
        {
            m_lyricGameEngine.ResumeSong();
        }
    }

    public override void Bind()
    {
        m_view.PauseButton.SetValueChangedDelegate(OnPauseButtonClicked);
        m_lyricGameEngine.ActivateGame(false);
    }

    public override void Unbind()
    {
        m_view.PauseButton.SetValueChangedDelegate(null);
        m_lyricGameEngine.gameObject.SetActiveRecursively(false);
    }

    private void OnPauseButtonClicked(IUIObject o)
    {
        // The engine is paused before the dispatch, so listeners of PAUSE_GAME see it already
        // paused.
        m_lyricGameEngine.PauseSong();
        NotificationBus.Get.Dispatch(LLNotifications.PAUSE_GAME);
    }
}
