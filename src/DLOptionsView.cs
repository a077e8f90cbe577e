/*
 * Holds the options screen's header label and five button placements. It exposes the managed
 * SpriteText and UIButton objects that the options presenter writes text to and attaches delegates
 * on. Release calls the base release and then deletes each placement, the header last.
 */
using LL;

public class DLOptionsView : SongMgmtScreenViewBase 
{	
    public LLLabelPlacement m_headerLabel;    
    public LLButtonPlacement m_avatarButton;
    public LLButtonPlacement m_highScoresButton;
    public LLButtonPlacement m_setLocationButton;
    public LLButtonPlacement m_transferAccountButton;    
    public LLButtonPlacement m_aboutButton;    

    /// <summary>
    /// Returns the placement's managed object on each call instead of a stored reference.
    /// </summary>
    public SpriteText HeaderLabel
    {
        get { return m_headerLabel.ManagedObject; }
    }
    
    public UIButton AvatarButton
    {
        get { return m_avatarButton.ManagedObject; }
    }
    
    public UIButton HighScoresButton
    {
        get { return m_highScoresButton.ManagedObject; }
    }
    
    public UIButton SetLocationButton
    {
        get { return m_setLocationButton.ManagedObject; }
    }
    
    public UIButton TransferAccountButton
    {
        get { return m_transferAccountButton.ManagedObject; }
    }
    
    public UIButton AboutButton
    {
        get { return m_aboutButton.ManagedObject; }
    }    

	public override void Release()
	{
		base.Release();
		
        m_avatarButton.Delete();
        m_highScoresButton.Delete();
        m_setLocationButton.Delete();
        m_transferAccountButton.Delete();
        m_aboutButton.Delete();
        m_headerLabel.Delete();
	}
}
