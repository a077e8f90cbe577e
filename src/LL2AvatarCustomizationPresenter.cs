/*
 * Defines the dressing room place and the presenter for avatar customization. The presenter finds
 * the scene's AvatarModel lazily and hands it to five option presenters when the screen loads. It
 * also subscribes to the model's ConfigApplied event so every option display refreshes.
 * ApplyChangesAndSave runs a coroutine that sends the completion notification, disables the
 * controls, waits for the end of the frame, applies the config and re-enables the controls. Unbind
 * saves the configuration, stops coroutines, detaches the event and unbinds the option presenters.
 */
using System;
using System.Collections;
using UnityEngine;

public class AvatarCustomizationScreen : Place {
    public static readonly AvatarCustomizationScreen PLACE = new AvatarCustomizationScreen();

    protected AvatarCustomizationScreen() : base("dressing_room") {
    }
}

public class LL2AvatarCustomizationPresenter : SongMgmtScreenPresenter<AvatarModel, DLAvatarCustomizationView> {
    private const string LS_TITLE = "OMAvatar";

    public LL2PlayerInfoPresenter m_playerInfoBar;

    public DLAvatarCustomizationBodyOptionsPresenter m_bodyOptionsPresenter;
    public DLAvatarCustomizationHeadOptionsPresenter m_headOptionsPresenter;
    public DLAvatarCustomizationHairTypeOptionsPresenter m_hairOptionsPresenter;
    public DLAvatarCustomizationHairColorOptionsPresenter m_hairColorOptionsPresenter;
    public DLAvatarCustomizationSkinToneOptionsPresenter m_skinToneOptionsPresenter;

    /// <summary>
    /// Built in ScreenGoLoaded and set to null in ScreenUnbind. The coroutine and the event handler
    /// both loop over it, so they only work between those two points.
    /// </summary>
    DLAvatarCustomizationToggleOptionsPresenter[] m_optionPresenters;

    //override properties
    public override AvatarModel Model {
        get {
            // Caches the first AvatarModel found in the scene into base.Model. If none exists,
            // base.Model stays null and the search repeats on the next access.
            if(base.Model == null) {
                base.Model = FindObjectOfType(typeof(AvatarModel)) as AvatarModel;
            }
            return base.Model;
        }
    }

    public override Place Place { get { return AvatarCustomizationScreen.PLACE; } }

    protected override int ScreenPanelIndex { get { return 187656; } }

    protected override void ScreenGoSetup() {
        LL2PlayerInfoModel info = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        info.ScreenTitle = LStr.Get(LS_TITLE);
        m_playerInfoBar.GoWith(info);
    } // ScreenGoSetup

    protected override void ScreenGoLoaded() {
        m_optionPresenters = new DLAvatarCustomizationToggleOptionsPresenter[] {
            m_bodyOptionsPresenter,
            m_headOptionsPresenter,
            m_hairOptionsPresenter,
            m_hairColorOptionsPresenter,
            m_skinToneOptionsPresenter
        };

        foreach(DLAvatarCustomizationToggleOptionsPresenter o in m_optionPresenters) {
            o.InitWithLL2(this.Model, this);
        }
        // Subscribed only after the option presenters are initialized, because the handler loops
        // over them.
        this.Model.ConfigApplied += this.OnAvatarConfigApplied;
    } // ScreenGoLoaded

    protected override void ScreenBind() {
    } // ScreenBind

    protected override void ScreenUnbind() {
        m_playerInfoBar.Unbind();
        this.Model.SaveConfiguration();
        // Stopping coroutines before m_optionPresenters is cleared matters: a DoApplyChanges
        // paused at its yield would otherwise resume and loop over the null array.
        StopAllCoroutines();
        this.Model.ConfigApplied -= this.OnAvatarConfigApplied;

        foreach(DLAvatarCustomizationToggleOptionsPresenter o in m_optionPresenters) {
            o.Unbind();
        }
        m_optionPresenters = null;
    } // ScreenUnbind

    public void ApplyChangesAndSave() {
        // The loading circle is hidden again by DoApplyChanges once the config is applied.
        this.DisplayLoadingCircle(true);
        StartCoroutine(this.DoApplyChanges());
    }

    private IEnumerator DoApplyChanges() {
        // The completion notification goes out before the new config is applied, while the
        // controls are being locked.
        NotificationBus.Get.Dispatch<AvatarCustomizationNotifications>(AvatarCustomizationNotifications.CUSTOMIZATION_COMPLETE);
        foreach(DLAvatarCustomizationToggleOptionsPresenter p in m_optionPresenters) {
            p.EnableControls(false);
        }

        // Delay any GC Spike due to texture changes by waiting for the UI to update.
        yield return new WaitForEndOfFrame();

        // If this raises ConfigApplied, OnAvatarConfigApplied refreshes every option display
        // before the controls are re-enabled below.
        this.Model.ApplyConfig(true);

        this.DisplayLoadingCircle(false);
        foreach(DLAvatarCustomizationToggleOptionsPresenter p in m_optionPresenters) {
            p.EnableControls(true);
        }
        yield break;
    }

    //no logo for LL2
    protected override bool DisplaysLogo { get { return false; } }

    private void OnAvatarConfigApplied(object sender, EventArgs args) {
        foreach(DLAvatarCustomizationToggleOptionsPresenter o in m_optionPresenters) {
            o.UpdateDisplay();
        }
    }
}
