/*
 * Holds the widgets of one song-pack cell and attaches them to the cell background's child lists
 * for clipping. Only the buy button's getter does more than return its field.
 */
using UnityEngine;

public class SongPackCellView : AbstractCellViewContent
{
    public SpriteText       m_packNameLabel;  
    public SpriteText       m_touchForDetailsLabel;
    public SpriteText       m_songQtyLabel;
    public ClippableMeshView       m_thumbnailImage;
    public SpriteText       m_goldNotesQtyLabel;

    public UIButton         m_buyButton;
   
    public UIButton BuyButton
    {
        // Calls Start on the button on every access before returning it.
        get { m_buyButton.Start(); return m_buyButton; }
    }
    
    public SpriteText PackNameLabel
    {
        get { return m_packNameLabel; }
    }
    
    public SpriteText SongQtyLabel
    {
        get { return m_songQtyLabel; }
    }

    public ClippableMeshView ThumbnailImage
    {
        get { return m_thumbnailImage; }
    }

    public SpriteText GoldNotesQtyLabel
    {
        get { return m_goldNotesQtyLabel; }
    }
    
    protected override void AddClippableObjectsToCellBkg()
    {
        var cellBkg = CellViewBkg.Button;

        // The touch-for-details label has no property, so this list is the only place it is
        // referenced.
        cellBkg.ChildLabels = new SpriteText[]
        {           
            m_goldNotesQtyLabel,
            m_packNameLabel,
            m_songQtyLabel,
            m_touchForDetailsLabel,
        };
        cellBkg.ChildControls = new AutoSpriteControlBase[]{ m_buyButton};
        cellBkg.ChildClippables = new Clippable[]{ m_thumbnailImage};
    }
}
