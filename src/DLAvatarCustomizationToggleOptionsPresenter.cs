/*
 * Base for one avatar option shown as a state toggle and a label. Go sets the label, fills the
 * state labels, selects the state that matches the model's config, and then hooks the change
 * handler. A toggle change writes the chosen value to the model through the subclass. It then asks
 * whichever parent presenter InitWith or InitWithLL2 set to apply the changes and save. Subclasses
 * supply the value mapping in both directions.
 */
using UnityEngine;

public abstract class DLAvatarCustomizationToggleOptionsPresenter : MBGenericViewComponentPresenter<AvatarModel, DLAvatarCustomizationToggleOptionsView>
{
    private DLAvatarCustomizationPresenter m_screenPresenter;
    private LL2AvatarCustomizationPresenter m_screenPresenterLL2;

    protected abstract void ApplyToggleValueToModel();
    protected abstract string LabelDisplayText { get; }
    protected abstract int ConfigValueAsInt { get; }

    #region AbstractPresenter<DownloadableAvatarCustomizationModel>

    public override void Bind()
    {
        m_view.ToggleButton.SetValueChangedDelegate( OnToggleValueChanged );
    }

    public override void Go() {
        m_view.Label.Text = LabelDisplayText;
        UpdateDisplay();
        EnableControls(true);
    }

    public void UpdateDisplay() {
        UpdateToggleOptions();
        UpdateToggleSelection();
    }

    public override void Unbind()
    {
        m_view.ToggleButton.SetValueChangedDelegate( null );
    }
    #endregion

    /// <summary>
    /// Only one parent presenter is kept; the other is cleared so a change is forwarded to this
    /// screen alone.
    /// </summary>
    public void InitWith(AvatarModel model, DLAvatarCustomizationPresenter screenPresenter) {
        this.m_screenPresenter = screenPresenter;
        this.m_screenPresenterLL2 = null;
        GoWith(model);
    }
    
    public void InitWithLL2(AvatarModel model, LL2AvatarCustomizationPresenter screenPresenter) {
        this.m_screenPresenterLL2 = screenPresenter;
        this.m_screenPresenter = null;
        GoWith(model);
    }
        
    #region EventHandlers

    protected void OnToggleValueChanged( IUIObject obj ) {
        Debug.Log("[" + Time.time + "] " + GetType() + "::OnToggleValueChanged(" + obj + ")");
        ApplyToggleValueToModel();

        // Purely an individual control can't immediately see the results of what it controls (since it
        // lives in its own panel), we'll tell the parent screen to save changes and refresh.
        if( m_screenPresenter != null ) {
            m_screenPresenter.ApplyChangesAndSave();
        }

        if( m_screenPresenterLL2 != null ) {
            m_screenPresenterLL2.ApplyChangesAndSave();
        }
    }

    #endregion

    /// <summary>
    /// Controls are switched by swapping the toggle's delegate. Passing false installs null, so
    /// state changes made in the meantime do not reach the model.
    /// </summary>
    public void EnableControls(bool tf) {
        EZValueChangedDelegate del = null;
        if( tf ) {
            del = OnToggleValueChanged;
        }
        m_view.ToggleButton.SetValueChangedDelegate( del );
    }

    #region Accessors
    #endregion

    #region MutableProtected

    /// <summary>
    /// By default states are labelled by letter offset from 'A', so three states read A, B, C.
    /// </summary>
    protected virtual void UpdateToggleOptions() {
        int numOpts = m_view.ToggleButton.States.Length;

        for(int i=0; i<numOpts; i++) {
            m_view.ToggleButton.SetStateLabel(i, ((char)('A'+i)).ToString() );
        }
    }

    /// <summary>
    /// Compares the states first and detaches the handler around SetToggleState, so a display
    /// refresh doesn't feed back into the model; the target state is clamped to the toggle's state
    /// count.
    /// </summary>
    protected void UpdateToggleSelection() {
        int stateNum = ConfigToToggleStateNum(ConfigValueAsInt);
        UIStateToggleBtn toggle = m_view.ToggleButton;
        if( m_view.ToggleButton.StateNum != stateNum ) {
            EnableControls(false);
            toggle.SetToggleState( Mathf.Clamp(stateNum,0,toggle.States.Length-1) );
            EnableControls(true);
        }
    }
    protected virtual int ConfigToToggleStateNum(int configVal) {
        return configVal; // default value is the config val
    }

    #endregion


}
