/*
 * Options screen presenter. Setup titles the shared player info bar and captions five buttons from
 * localized string keys. Binding routes those buttons to the location, about, store, account
 * transfer and tutorial screens, and unbind detaches the info bar and clears every button
 * delegate.
 */
using UnityEngine;

public class LL2OptionsPresenter : 
    SongMgmtScreenPresenter<
        DefaultModel, 
        LL2OptionsView>
{
    private const string LS_TITLE = "OMTitle";
    private const string LS_BTN_LIBRARY = "LMLibraryButton";
    private const string LS_BTN_ABOUT = "OMAbout";
    private const string LS_BTN_FAQ = "OMFAQButton";
    private const string LS_BTN_SET_LOCATION = "PMLocationBtn";
    private const string LS_BTN_TRANSACCOUNT = "OMTransferAccount";
    private const string LS_BTN_HOWTOPLAY  = "howToPlay";

    public LL2PlayerInfoPresenter m_playerInfoBar;

    public override Place Place
    {
        get { return OptionsScreen.PLACE; }
    }

    // IScreenPresenter Methods

    protected override int ScreenPanelIndex
    {
        get { return (int)SongBookSecondaryScreenPanels.OPTIONS; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
        LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.
            GetService<LL2PlayerInfoModel>();
        // ScreenTitle lives on the shared LL2PlayerInfoModel service, and other screens overwrite
        // it with their own titles, so it has to be set before GoWith shows the bar.
        playerInfoModel.ScreenTitle = LStr.Get(LS_TITLE);

        m_playerInfoBar.GoWith(playerInfoModel);

        // The profile button carries the location caption and leads to LocationScreen.
        m_view.ProfileButton.Text = LStr.Get(LS_BTN_SET_LOCATION);
        m_view.LibraryButton.Text = LStr.Get(LS_BTN_LIBRARY);
        m_view.AboutButton.Text = LStr.Get(LS_BTN_ABOUT);
        m_view.TransAccountButton.Text = LStr.Get(LS_BTN_TRANSACCOUNT);
        m_view.HowToPlayButton.Text = LStr.Get(LS_BTN_HOWTOPLAY);
    }

    /// <summary>
    /// Nothing runs once loaded; all setup happens in ScreenGoSetup.
    /// </summary>
    protected override void ScreenGoLoaded()
    {
    }

    protected override void ScreenBind()
    {
        m_view.ProfileButton.SetValueChangedDelegate(OnProfileClicked);
        m_view.AboutButton.SetValueChangedDelegate(OnAboutClicked);
        m_view.LibraryButton.SetValueChangedDelegate(OnLibraryClicked);
        m_view.TransAccountButton.SetValueChangedDelegate(OnTransAccountClicked);
        m_view.HowToPlayButton.SetValueChangedDelegate(OnHowToPlayClicked);
    }

    protected override void ScreenUnbind()
    {
        m_playerInfoBar.Unbind();
        m_view.ProfileButton.SetValueChangedDelegate(null);
        m_view.AboutButton.SetValueChangedDelegate(null);
        m_view.LibraryButton.SetValueChangedDelegate(null);
        m_view.TransAccountButton.SetValueChangedDelegate(null);
        m_view.HowToPlayButton.SetValueChangedDelegate(null);
    }

    private void OnProfileClicked(IUIObject o)
    {
        GoToPlace(LocationScreen.PLACE);
    }

    private void OnAboutClicked(IUIObject o)
    {
        GoToPlace(AboutScreen.PLACE);
    }

    private void OnLibraryClicked(IUIObject o)
    {
        // Ensure that the correct library tab appears.
        ServiceLocator.Get.GetService<StoreModel>().ActiveSubview = StoreSubViewType.LIBRARY;
        // The subview must be set before GoToPlace, because navigation starts the store screen
        // that reads it.
        GoToPlace(StoreScreen.PLACE);
    }

    private void OnTransAccountClicked(IUIObject o)
    {
        GoToPlace(TransAccountScreen.PLACE);
    }

    private void OnHowToPlayClicked(IUIObject o)
    {
        // The how-to-play button opens the tutorial screen.
        GoToPlace(TutorialScreen.PLACE);
    }
}
