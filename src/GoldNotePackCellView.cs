/// <summary>
/// Cell content for a gold note pack with quantity, message and price labels.
/// AddClippableObjectsToCellBkg assigns a new three-label array to the background button's
/// ChildLabels, replacing whatever was there before.
/// </summary>
public class GoldNotePackCellView : AbstractCellViewContent
{
    public SpriteText m_goldNotesQtyLabel;
    public SpriteText m_messageLabel;
    public SpriteText m_priceLabel;

    public SpriteText GoldNoteQtyLabel
    {
        get { return m_goldNotesQtyLabel; }
    }

    public SpriteText MessageLabel
    {
        get { return m_messageLabel; }
    }

    public SpriteText PriceLabel
    {
        get { return m_priceLabel; }
    }

    protected override void AddClippableObjectsToCellBkg()
    {
        // The labels are given to the button so they clip with it.
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildLabels = new SpriteText[] { m_goldNotesQtyLabel, m_messageLabel, m_priceLabel };
    }
}
