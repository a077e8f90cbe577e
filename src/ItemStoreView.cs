/*
 * Exposes the item store widgets assigned in the scene: six item-type tab radio buttons, the
 * custom avatar button and the items list.
 */
using UnityEngine;

public class ItemStoreView : SongMgmtScreenViewBase {

  /// <summary>
  /// Each button getter returns the ManagedObject of its placement field, so callers get the
  /// control itself rather than the placement.
  /// </summary>
  public UIRadioBtn HeadwearTabButton {
    get { return m_headwearTabButton.ManagedObject ; }
  }

  public UIRadioBtn TopTabButton {
    get { return m_topTabButton.ManagedObject ; }
  }

  public UIRadioBtn BottomTabButton {
    get { return m_bottomTabButton.ManagedObject ; }
  }

  public UIRadioBtn FootwearTabButton {
    get { return m_footwearTabButton.ManagedObject ; }
  }

  public UIRadioBtn AccessoryTabButton {
    get { return m_accessoryTabButton.ManagedObject ; }
  }

  public UIRadioBtn PropTabButton {
    get { return m_propTabButton.ManagedObject ; }
  }

  public UIButton CustomAvatarButton {
    get { return m_customAvatarButton.ManagedObject; }
  }
  
  public StoreItemsListView ItemsList {
    get { return m_itemsList; }
  }

  /// <summary>
  /// Placements set in the scene. ItemStorePresenter maps each tab's control to an AvatarItemType
  /// and sets its text.
  /// </summary>
  public LLRadioButtonPlacement m_headwearTabButton;
  public LLRadioButtonPlacement m_topTabButton;
  public LLRadioButtonPlacement m_bottomTabButton;
  public LLRadioButtonPlacement m_footwearTabButton;
  public LLRadioButtonPlacement m_accessoryTabButton;
  public LLRadioButtonPlacement m_propTabButton;
  public LLButtonPlacement m_customAvatarButton;
  public StoreItemsListView m_itemsList;  
}
