/*
 * Offer panel view exposing its header, offer and message labels and its offer button through
 * read-only properties over public fields; Reset does nothing.
 */
using UnityEngine;

public class OfferPanelView : MBView
{
    public SpriteText m_headerLabel;
    public SpriteText m_offerLabel;
    public SpriteText m_messageLabel;
    public UIButton m_offerButton;

    public SpriteText HeaderLabel
    {
        get { return m_headerLabel; }
    }

    public SpriteText OfferLabel
    {
        get { return m_offerLabel; }
    }

    public SpriteText MessageLabel
    {
        get { return m_messageLabel; }
    }

    public UIButton OfferButton
    {
        get { return m_offerButton; }
    }

    public override void Reset()
    {
        // NA
    }
}
