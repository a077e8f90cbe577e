/// <summary>
/// Song pack cell content exposing the name label and thumbnail; the label, thumbnail and more-info
/// sprite are registered on the background button as its child label, clippable and sprite.
/// </summary>
public class DLSongStoreCellView : AbstractCellViewContent
{
    public SpriteText m_packNameLabel;
    public ClippableMeshView m_thumbnailImage;
    public PackedSprite m_moreInfo;
    
    public SpriteText PackNameLabel
    {
        get { return m_packNameLabel; }
    }
    
    public ClippableMeshView ThumbnailImage
    {
        get { return m_thumbnailImage; }
    }

    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildLabels = new SpriteText[] { m_packNameLabel };
        button.ChildClippables = new Clippable[] { m_thumbnailImage };
        button.ChildSprites = new SpriteRoot[] { m_moreInfo };
    }
}
