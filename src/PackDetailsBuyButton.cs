/*
 * Buy button that also carries a label for the pack's gold note quantity.
 */
using UnityEngine;

public class PackDetailsBuyButton : UIButton
{
    public SpriteText m_goldNoteQtyLabel;

    public SpriteText GoldNoteQtyLabel { get { return m_goldNoteQtyLabel; } }
}
