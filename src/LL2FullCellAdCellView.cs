/// <summary>
/// Cell content that shows an ad image and hands that image to the cell background button as its
/// only clippable child.
/// </summary>
public class LL2FullCellAdCellView : AbstractCellViewContent
{
    public ClippableMeshView m_adContent;

    public ClippableMeshView AdContent
    {
        get
        {
            return m_adContent;
        }
    }

    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildClippables = new Clippable[] { m_adContent };

    }
}
