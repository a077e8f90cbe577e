/// <summary>
/// Pack details view: exposes the song list, buy button, pack name and ownership label from their
/// scene placements, plus the buy button's gold-note quantity label, so the presenter can set the
/// price without knowing the button's layout.
/// </summary>
public class LL2PackDetailsView : SongMgmtScreenViewBase {

    public LL2PackDetailsListView m_listView;
    public PackDetailsBuyButtonPlacement m_buyButton;
    public LLLabelPlacement m_packNameLabel;
    public LLLabelPlacement m_youOwnThisPackLabel;
    
    // Properties

    public LL2PackDetailsListView ListView { get { return m_listView; } }
    public SpriteText YouOwnThisPackLabel { get { return m_youOwnThisPackLabel.ManagedObject; } }
    public SpriteText PackNameLabel { get { return m_packNameLabel.ManagedObject; } }
    public PackDetailsBuyButton BuyButton { get { return m_buyButton.ManagedObject; } }
    
    //
    // Buy Button specific component factorings
    //

    public SpriteText BuyButtonGoldNotesQtyLabel
    {
        get
        {
            return BuyButton.GoldNoteQtyLabel;
        }
    }
}
