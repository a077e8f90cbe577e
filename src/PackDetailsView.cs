/*
 * Exposes the pack details screen's inspector-placed widgets through typed properties, and each
 * one unwraps its placement's ManagedObject. TopCell and BottomCell are not plain getters: every
 * read calls Reset on the cell and then DisplayAsTop or DisplayAsBottom. UpdateDisplay re-applies
 * both layouts just by reading them.
 */
using UnityEngine;

public class PackDetailsView : SongMgmtScreenViewBase
{
    public UIScrollList                  m_songList;
    public PackDetailsCellPlacement      m_topCell;
    public PackDetailsCellPlacement      m_bottomCell;
    public PackDetailsBuyButtonPlacement m_buyButton;
    public LLLabelPlacement              m_packNameLabel;
    public LLLabelPlacement              m_youOwnThisPackLabel;
    public LLSpritePlacement             m_bkgPlacement;

    public PackedSprite Bkg
    {
        get { return m_bkgPlacement.ManagedObject; }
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
        get { return BuyButton.GoldNoteQtyLabel; }
    }

    /// <summary>
    /// Reading this property after filling the cell runs Reset on that cell again, so call it
    /// before writing content, not after.
    /// </summary>
    public PackDetailsCellView TopCell
    {
        get
        {
            PackDetailsCellView cell = m_topCell.ManagedObject;
            cell.Reset();
            cell.DisplayAsTop();
            return cell;
        }
    }

    public PackDetailsCellView BottomCell
    {
        get
        {
            PackDetailsCellView cell = m_bottomCell.ManagedObject;
            cell.Reset();
            cell.DisplayAsBottom();
            return cell;
        }
    }

    public void UpdateDisplay()
    {
        TopCell.DisplayAsTop();
        BottomCell.DisplayAsBottom();
    }
}
