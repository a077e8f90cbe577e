/*
 * Layout of the transfer hub: a background, plus an export label and an import label, each paired
 * with a button. The properties return the widget managed by each placement. Release runs the base
 * release and then deletes all five placements, after which the properties must not be used.
 */
using UnityEngine;

public class TransAccountView : SongMgmtScreenViewBase
{
    public LLSpritePlacement m_bkg;
    public LLLabelPlacement m_exportLabel;
    public LLButtonPlacement m_exportButton;
    public LLLabelPlacement m_importLabel;
    public LLButtonPlacement m_importButton;
    
    public PackedSprite Bkg
    { 
        get { return m_bkg.ManagedObject; }
    }
    
    public SpriteText ExportLabel
    { 
        get { return m_exportLabel.ManagedObject; }
    }
    
    public UIButton ExportButton
    { 
        get { return m_exportButton.ManagedObject; }
    }
    
    public SpriteText ImportLabel
    { 
        get { return m_importLabel.ManagedObject; }
    }
    
    public UIButton ImportButton
    { 
        get { return m_importButton.ManagedObject; }
    }

    #region View overrides

    public override void Release ()
    {
        base.Release ();
        
        m_bkg.Delete ();
        m_exportLabel.Delete ();
        m_exportButton.Delete ();
        m_importLabel.Delete ();
        m_importButton.Delete ();
    }

    #endregion View overrides
}
