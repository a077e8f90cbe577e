/*
 * Holds the widgets of one store item slot, assigned in the scene, with read-only getters and a
 * Hide that shows or hides all eleven together.
 */
using UnityEngine;

public class StoreItemSubCellView : MBView
{
  public SpriteText m_priceLabel;
  public ClippableMeshView m_thumbnail;
  public UIRadioBtn m_selectToggle;
  public UIButton m_buyButton;
  public UIButton m_premiumOverlay;
  public UIButton m_regularOverlay;
  public UIButton m_bonusOverlay;
  public UIButton m_availableOverlay;
  public UIButton m_priceBackground;
  public UIButton m_bonusBackground;
  public SpriteText m_bonusLabel;

  public ClippableMeshView Thumbnail
  {
    get { return m_thumbnail ; }
  }
  
  public SpriteText PriceLabel
  {
    get { return m_priceLabel ; }
  }

  public UIRadioBtn SelectToggle {
    get { return m_selectToggle ; }
  }

  public UIButton BuyButton {
    get { return m_buyButton ; }
  }

  public UIButton PremiumOverlay {
    get { return m_premiumOverlay ; }
  }

  public UIButton RegularOverlay {
    get { return m_regularOverlay ; }
  }

  public UIButton BonusOverlay {
    get { return m_bonusOverlay ; }
  }

  public UIButton AvailableOverlay {
    get { return m_availableOverlay ; }
  }

  public UIButton PriceBackground {
    get { return m_priceBackground ; }
  }

  public SpriteText BonusLabel {
    get { return m_bonusLabel ; }
  }
  
  public UIButton BonusBackground {
    get { return m_bonusBackground ; }
  }
  
  /// <summary>
  /// Passing true hides and passing false shows. Go calls Hide(false) first and then hides single
  /// parts such as the buy button, so a later Hide(false) would show those parts again.
  /// </summary>
  public void Hide(bool tf)
  {
    m_selectToggle.Hide(tf);
    m_buyButton.Hide(tf);
    m_priceLabel.Hide(tf);
    m_premiumOverlay.Hide(tf);
    m_regularOverlay.Hide(tf);
    m_bonusOverlay.Hide(tf);
    m_availableOverlay.Hide(tf);
    m_priceBackground.Hide(tf);
    m_thumbnail.Hide(tf);
    m_bonusLabel.Hide(tf);
    m_bonusBackground.Hide(tf);
  }
}
