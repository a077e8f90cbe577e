/// <summary>
/// Layout of the import screen. Each widget is held by a placement object, and each property
/// returns the managed widget inside its placement. Release runs the base release first and then
/// deletes all six placements, so the properties must not be used after the view is released.
/// </summary>
public class TransAccountImportView : SongMgmtScreenViewBase
{
    public LLSpritePlacement m_bkg;
    public LLLabelPlacement m_headerLabel;
    public LLLabelPlacement m_messageLabel;
    public LLTextFieldPlacement m_textField;
    public LLButtonPlacement m_continueButton;
    public LLButtonPlacement m_cancelButton;
    
    public PackedSprite Bkg
    { 
        get { return m_bkg.ManagedObject; }
    }
    
    public SpriteText HeaderLabel
    { 
        get { return m_headerLabel.ManagedObject; }
    }
    
    public SpriteText MessageLabel
    { 
        get { return m_messageLabel.ManagedObject; }
    }
    
    public UIButton ContinueButton
    { 
        get { return m_continueButton.ManagedObject; }
    }
    
    public UIButton CancelButton
    { 
        get { return m_cancelButton.ManagedObject; }
    }
    
    public UITextField TextField
    { 
        get { return m_textField.ManagedObject; }
    }
    
    #region View overrides
    
    public override void Release ()
    {
        base.Release ();
        
        m_bkg.Delete ();
        m_headerLabel.Delete ();
        m_messageLabel.Delete ();
        m_textField.Delete ();
        m_continueButton.Delete ();
        m_cancelButton.Delete ();
    }

    #endregion View overrides
}
