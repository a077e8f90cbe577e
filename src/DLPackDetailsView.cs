/*
 * Holds the pack details screen's song list, buy button and two labels. It exposes the managed
 * objects that the pack details presenter fills and toggles.
 */
using LL;

public class DLPackDetailsView : SongMgmtScreenViewBase 
{
    //
    // manages objects
    //    

    public DLPackDetailsListView m_listView;
    public PackDetailsBuyButtonPlacement m_buyButton;
    public LLLabelPlacement m_packNameLabel;
    public LLLabelPlacement m_youOwnThisPackLabel;
    
    public DLPackDetailsListView ListView
    {
        get { return m_listView; }
    }

    public SpriteText YouOwnThisPackLabel
    {
        get { return m_youOwnThisPackLabel.ManagedObject; }
    }

    public SpriteText PackNameLabel
    {
        get { return m_packNameLabel.ManagedObject; }
    }

    public PackDetailsBuyButton BuyButton
    {
        get { return m_buyButton.ManagedObject; }
    }

    public SpriteText BuyButtonGoldNotesQtyLabel
    {
        // The gold note quantity label is reached through the buy button rather than through a
        // placement of its own.
        get { return BuyButton.GoldNoteQtyLabel; }
    }
}
