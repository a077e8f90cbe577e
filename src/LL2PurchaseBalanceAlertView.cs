/*
 * Extends the balance alert view with four text fields: pack name, pack cost, and the gold note
 * caption and count. LL2PurchaseBalanceAlertPresenter fills them through these read-only
 * properties.
 */
using UnityEngine;

public class LL2PurchaseBalanceAlertView : PurchaseBalanceAlertView {
    public SpriteText m_packNameLabel;
    public SpriteText m_packCostLabel;
    public SpriteText m_yourGNLabel;
    public SpriteText m_yourGNQtyLabel;

    public SpriteText PackNameLabel {
        get {
            return m_packNameLabel;
        }
    }

    public SpriteText PackCostLabel {
        get {
            return m_packCostLabel;
        }
    }
    public SpriteText YourGNLabel {
        get {
            return m_yourGNLabel;
        }
    }
    public SpriteText YourGNQtyLabel {
        get {
            return m_yourGNQtyLabel;
        }
    }
}
