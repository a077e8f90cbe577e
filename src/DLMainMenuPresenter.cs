/*
 * Runs the main menu. Its model is the shared avatar closet model, fetched from the service
 * locator each time it is read. Setup labels the buttons and hides the More Games button. Bind
 * wires each button to a handler that either goes to another place or quits, and unbind clears
 * every delegate that bind set.
 */
using UnityEngine;
using LL;

public class DLMainMenuPresenter : SongMgmtScreenPresenter<AvatarClosetModel, DLMainMenuView>
{
    public override AvatarClosetModel Model
    {
        // Looked up on every read rather than stored in a field.
        get { return ServiceLocator.Get.GetService<AvatarClosetModel>(); }
    }

    public override Place Place
    {
        get { return MainMenuScreen.PLACE; }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_MAIN_MENU; }
    }

    protected override void ScreenGoSetup()
    {
        // setup button text
        m_view.QuickPlayButton.Text = "Play Now";
        m_view.SongsButton.Text = "Songs";
        m_view.ClothesButton.Text = "Clothes";
        m_view.OptionsButton.Text = "Options";
        m_view.ExitButton.Text = "Exit";

        // move exit button down to be even with song button and hide more games.
        Vector3 pos = m_view.MoreGamesButton.transform.position;
        // Only the x of the More Games position is replaced, so the exit button keeps its own x
        // and takes the hidden button's y and z.
        pos.x = m_view.ExitButton.transform.position.x;
        m_view.ExitButton.transform.position = pos;
        // The hidden More Games button is never given a click delegate in ScreenBind.
        m_view.MoreGamesButton.Hide(true);
    }

    protected override void ScreenGoLoaded()
    {
    }

    protected override void ScreenBind()
    {
        // setup button callbacks
        m_view.QuickPlayButton.SetValueChangedDelegate(OnQuickPlayButtonClicked);
        m_view.SongsButton.SetValueChangedDelegate(OnSongsButtonClicked);
        m_view.ClothesButton.SetValueChangedDelegate(OnClothesButtonClicked);
        m_view.OptionsButton.SetValueChangedDelegate(OnOptionsButtonClicked);
        m_view.ExitButton.SetValueChangedDelegate(OnExitButtonClicked);
    }

    protected override void ScreenUnbind()
    {
        // teardown callbacks
        m_view.QuickPlayButton.SetValueChangedDelegate(null);
        m_view.SongsButton.SetValueChangedDelegate(null);
        m_view.ClothesButton.SetValueChangedDelegate(null);
        m_view.OptionsButton.SetValueChangedDelegate(null);
        m_view.ExitButton.SetValueChangedDelegate(null);
    }

    /// <summary>
    /// The main menu shows neither a back nor a home button. It is the only screen in this document
    /// that returns true for DisplaysLogo.
    /// </summary>
    protected override bool DisplaysBackButton
    {
        get { return false; }
    }

    protected override bool DisplaysHomeButton
    {
        get { return false; }
    }

    protected override bool DisplaysLogo
    {
        get { return true; }
    }

    //
    // OnClick / OnPress methods
    //

    private void OnQuickPlayButtonClicked(IUIObject o)
    {                
        // Play Now goes straight to song selection, while the Songs button opens the store place.
        GoToPlace(SongSelectionScreen.PLACE);
    }

    private void OnSongsButtonClicked(IUIObject o)
    {        
        GoToPlace(StoreScreen.PLACE);
    }

    private void OnClothesButtonClicked(IUIObject o)
    {
        GoToPlace(ItemStoreScreen.PLACE);
    }

    private void OnOptionsButtonClicked(IUIObject o)
    {
        GoToPlace(OptionsScreen.PLACE);
    }

    private void OnMoreGamesButton(IUIObject o)
    {
        ServiceLocator.Get.GetService<PlayHavenService>().MoreGames();
    }

    private void OnExitButtonClicked(IUIObject o)
    {
        // Application.Quit ends the player and has no effect in the editor.
        Application.Quit();
    }
}
