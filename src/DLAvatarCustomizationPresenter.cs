using System;
using System.Collections;

/// <summary>
/// Avatar look screen. It owns five option toggles and re-applies the avatar config whenever one of
/// them changes.
/// </summary>
public class DLAvatarCustomizationPresenter : SongMgmtScreenPresenter<AvatarModel, DLAvatarCustomizationView> {

	#region ScreenPresetner<AvatarModel,AvatarCustomizationview>

    public DLAvatarCustomizationBodyOptionsPresenter m_bodyOptionsPresenter;
    public DLAvatarCustomizationHeadOptionsPresenter m_headOptionsPresenter;
    public DLAvatarCustomizationHairTypeOptionsPresenter m_hairOptionsPresenter;
    public DLAvatarCustomizationHairColorOptionsPresenter m_hairColorOptionsPresenter;
    public DLAvatarCustomizationSkinToneOptionsPresenter m_skinToneOptionsPresenter;

    private DLAvatarCustomizationToggleOptionsPresenter[] m_optionPresenters = null;

    #region ScreenPresetner<AvatarModel,DLAvatarCustomizationview>

    /// <summary>
    /// Falls back to the first AvatarModel found in the scene and caches it in base.Model.
    /// </summary>
    public override AvatarModel Model {
        get {
            // Try to grab the actual avatar in the scene
            if( base.Model == null ) {
                base.Model = FindObjectOfType(typeof (AvatarModel)) as AvatarModel;
            }
            return base.Model;
        }
    }

    public override Place Place {
        get {
            return AvatarCustomizationScreen.PLACE;
        }
    }

	#endregion
	
    protected override int ScreenPanelIndex {
        get {
            return 187656;
        }
    }

    protected override void ScreenGoSetup() {
    }

	/// <summary>
	/// The presenter array is built here, not in Bind, so ScreenUnbind and DoApplyChanges rely on
	/// this having run first.
	/// </summary>
	protected override void ScreenGoLoaded() {
        m_optionPresenters = new DLAvatarCustomizationToggleOptionsPresenter[] {
            m_bodyOptionsPresenter,
            m_headOptionsPresenter,
            m_hairOptionsPresenter,
            m_hairColorOptionsPresenter,
            m_skinToneOptionsPresenter
        };

        foreach( DLAvatarCustomizationToggleOptionsPresenter optionPresenter in m_optionPresenters ) {
            optionPresenter.InitWith( Model, this );
        }

        // We need to initiate a refresh once the avatar config has been applied from the screen having
        // its Go() method invoked.
        Model.ConfigApplied += OnAvatarConfigApplied;
	}

	protected override void ScreenBind() {}

    /// <summary>
    /// Saves before unbinding, so leaving the screen keeps the choices made.
    /// </summary>
    protected override void ScreenUnbind() {
        // Save the config whenever the player leaves this screen.
        Model.SaveConfiguration();

        // Stop coroutines so none is left waiting for the next frame after the screen is gone.
        StopAllCoroutines();
        
        Model.ConfigApplied -= OnAvatarConfigApplied;

        foreach (DLAvatarCustomizationToggleOptionsPresenter optionPresenter in m_optionPresenters) {
            optionPresenter.Unbind();
        }
        // Cleared so a later load rebuilds the array from the serialized fields.
        m_optionPresenters = null;
    }

    // Just to give a UI cntrol a way to re-init the avatar
    public void ApplyChangesAndSave() {
        DisplayLoadingCircle( true );
        StartCoroutine( DoApplyChanges() );
    }

    /// <summary>
    /// Toggles are disabled during the apply so a second tap cannot start another apply while one
    /// is running.
    /// </summary>
    private IEnumerator DoApplyChanges() {
        foreach(DLAvatarCustomizationToggleOptionsPresenter p in m_optionPresenters) {
            p.EnableControls( false );
        }
        yield return new UnityEngine.WaitForEndOfFrame(); // make sure ui controls are turned off before we continue.

        // ApplyConfig(true) is expected to raise ConfigApplied, which refreshes every toggle
        // through OnAvatarConfigApplied.
        Model.ApplyConfig( true );

        DisplayLoadingCircle( false );
        foreach (DLAvatarCustomizationToggleOptionsPresenter p in m_optionPresenters) {
            p.EnableControls( true );
        }
    }

    #endregion

    protected override bool DisplaysLogo {
        get { return false; }
    }

    /// <summary>
    /// Refreshes every toggle, since changing one option can change what the others offer.
    /// </summary>
    private void OnAvatarConfigApplied(object sender, EventArgs args) {
        foreach (DLAvatarCustomizationToggleOptionsPresenter optionPresenter in m_optionPresenters) {
            optionPresenter.UpdateDisplay();
        }
    }
	
}
