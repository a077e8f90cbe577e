/// <summary>
/// Ad cell content whose single ClippableMeshView, exposed as AdContent, is the only child
/// clippable of the cell background button.
/// </summary>
public class DLFullCellAdCellView : AbstractCellViewContent
{
    public ClippableMeshView m_adContent;

    public ClippableMeshView AdContent
    {
        get { return m_adContent; }
    }
    
    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildClippables = new Clippable[] { m_adContent };
    }
}
