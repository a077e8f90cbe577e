/*
 * Shows one store item, or the remove entry, in one slot of a list row and handles its selection
 * and purchase. InitWith stores the row background and then calls GoWith. Go fills in the
 * thumbnail, price, overlays and bonus, and registers these widgets with the row background button
 * so they clip with the row. Selecting a slot puts its item on the avatar, or clears the current
 * tab's type for the remove entry, then dispatches a customization notification and applies the
 * configuration. The buy button either reports no internet or marks the item as selected and
 * requests purchase confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreItemSubCellPresenter : MBGenericViewComponentPresenter<ClosetItem, StoreItemSubCellView> {  
  /* Localization strings */
  private const string LS_BUY_BUTTON = "ISItemBuyButton";
  private const string LS_REMOVE_TAG = "ISRemove"; 

  // from inspector
  public Texture2D m_removeItemTexture;
  /// <summary>
  /// Optional; it is played only when assigned.
  /// </summary>
  public AudioSource m_soundOnChangeClothing;
  
  // constants to be set by the parent scene
  public AvatarModel Avatar { get; set; }

  /// <summary>
  /// Local x positions used only for the remove entry, to center its price background and label.
  /// </summary>
  public float m_priceBkgCenterX;
  public float m_priceLabelCenterX;
  
  /// <summary>
  /// Set by InitWith before GoWith, because Go registers the widgets with this background's button.
  /// </summary>
  private CellViewBkg m_cellViewBkg;
  /// <summary>
  /// Filled lazily by the ListItem property.
  /// </summary>
  private UIListItem m_listItem;
  
  # region implemented abstract members of Presenter
  
  public override void Bind()
  {
    // Pointer input on the toggle is forwarded to the row's list item by OnInput.
    View.SelectToggle.AddInputDelegate(this.OnInput);
    View.SelectToggle.AddValueChangedDelegate(this.OnSelectChanged);
    View.BuyButton.AddValueChangedDelegate(this.OnBuyButton);
  }

  public void InitWith(CellViewBkg bkg, ClosetItem myModel)
  {
    m_cellViewBkg = bkg;
    GoWith(myModel);
  }
  
  public override void Go()
  {
    if (Model != null)
    {
      View.Hide(false);
      // Identified by reference to the ClosetItem.Remove entry, which StoreItemsListPresenter puts
      // in the first slot of the first row.
      if (Model == ClosetItem.Remove)
      {
        View.Thumbnail.UpdateTexture(m_removeItemTexture);
	      View.PriceLabel.Text = LStr.Get(LS_REMOVE_TAG);
        View.PriceLabel.Hide(false);
        View.PriceBackground.Hide(false);
        // Only x is changed, so the y and z of both widgets stay as placed.
        Vector3 bkgPos = View.PriceBackground.transform.localPosition;
        bkgPos.x = m_priceBkgCenterX;
        View.PriceBackground.transform.localPosition = bkgPos;
        Vector3 lblPos = View.PriceLabel.transform.localPosition;
        lblPos.x = m_priceLabelCenterX;
        View.PriceLabel.transform.localPosition = lblPos;
        View.PremiumOverlay.Hide(true);
	      View.RegularOverlay.Hide(true);
        View.BonusOverlay.Hide(true);
        View.BonusBackground.Hide(true);
        View.BonusLabel.Hide(true);
	      View.AvailableOverlay.Hide(true);
      } else {
        View.Thumbnail.UpdateTexture(Model.Thumbnail);
        View.BuyButton.Text = LStr.Get(LS_BUY_BUTTON);
        // The toggle starts on when the avatar's configuration already holds this item's id.
        View.SelectToggle.Value = Avatar.Config.ItemIds.Contains(Model.ItemId);
        // For example, a price of 12500 shows as "12,500", with the group separator taken from the
        // current culture, and 0 shows as "0".
        View.PriceLabel.Text = string.Format("{0:#,###0}", Model.Price);
        
        // Owned items hide their price and price background and show AvailableOverlay. Unowned
        // items show the premium overlay when premium and the regular overlay otherwise.
        View.PriceLabel.Hide(Model.Owned);
        View.PriceBackground.Hide(Model.Owned);
        View.PremiumOverlay.Hide(Model.Owned || (!Model.PremiumItem));
        View.RegularOverlay.Hide(Model.Owned || Model.PremiumItem);
        if(Model.BonusType == ItemBonusType.TotalScore)
        {
          View.BonusOverlay.Hide(false);
          View.BonusBackground.Hide(false);
          // A bonus of 0.5 shows as "50%".
          View.BonusLabel.Text = (Model.Bonus*100)+"%";
          View.BonusLabel.Hide(false);
        }
        else
        {
          View.BonusOverlay.Hide(true);
          View.BonusBackground.Hide(true);
          View.BonusLabel.Hide(true);
        }
        View.AvailableOverlay.Hide(!Model.Owned);
      }
      var clippingRect = View.Thumbnail.ClippingRect;
      View.Thumbnail.ClippingRect = clippingRect;
      
      // The row button is given the slot's widgets and then reclipped so they clip together with
      // the row.
      m_cellViewBkg.Button.AddClippables(View.Thumbnail);
      m_cellViewBkg.Button.AddSpriteText(new SpriteText[] {View.PriceLabel, View.BonusLabel});
      m_cellViewBkg.Button.AddAutoSpriteControlBase(new AutoSpriteControlBase[] {View.RegularOverlay, View.BonusOverlay, View.AvailableOverlay});
      m_cellViewBkg.Button.AddAutoSpriteControlBase(new AutoSpriteControlBase[] {View.BuyButton, View.SelectToggle, View.PriceBackground, View.PremiumOverlay, View.BonusBackground});
      m_cellViewBkg.Button.Reclip();
      // Hidden after every Go; OnSelectChanged shows it again for a selected item that is not
      // owned.
      View.BuyButton.Hide(true);
    } else {
      // A null model is an empty trailing slot of the last row, so the whole slot is hidden.
      View.Hide(true);
    }
  }

  public override void Unbind()
  {
    View.SelectToggle.RemoveInputDelegate(this.OnInput);
    View.SelectToggle.RemoveValueChangedDelegate(this.OnSelectChanged);
    View.BuyButton.RemoveValueChangedDelegate(this.OnBuyButton);
  }
  
  # endregion
  
  #region event handling interface
  private void OnSelectChanged(IUIObject obj)
  {
    if(Model == null) return; // occurs when switching tabs
    
    bool isOn = (obj as UIRadioBtn).Value;
    
    // The buy button is visible only while the slot is selected and its item is not owned.
    View.BuyButton.Hide(!isOn || Model.Owned);
    
    if(isOn)
    {
      if(m_soundOnChangeClothing != null)
      {
        m_soundOnChangeClothing.Play();
      }
  
      if(Model.ItemId < 0)
      {
        // clear the selection of the currently tab'd clothing type.
        // This handles removal nicely
        Avatar.ClearItemType(ItemStoreModel.FilterByItemType);
        if(ItemStoreModel.FilterByItemType == AvatarItemType.Accessory)
        {
          // special case accessory because custom pickers will lets you select eyewear which is also an accessory
          Avatar.ClearItemType(AvatarItemType.Eyewear);
        }
      }
      else
      {
        Avatar.AddItem(Model.ItemId);
      }

      // The notification is dispatched before ApplyConfig(true) is called.
      NotificationBus.Get.Dispatch<AvatarCustomizationNotifications>(AvatarCustomizationNotifications.CUSTOMIZATION_COMPLETE);
      Avatar.ApplyConfig(true);
    }
  }
  
  private void OnBuyButton(IUIObject obj)
  {
    Debug.Log (string.Format("StoreItemSubCellPresenter.OnBuyButton item={0} owned={1}", Model.Name, Model.Owned));
	  // Reachability is checked first. For an owned item that is reachable, nothing happens.
	  if( !ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
	  {
	    NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.ITEM_STORE_INTERNET_FAIL_NOTIFICATION, Model);
	  }
    else if(!Model.Owned)
    {
      // SelectedItem is set before the confirmation request is dispatched.
      ServiceLocator.Get.GetService<AvatarClosetModel>().SelectedItem = Model;
      NotificationBus.Get.Dispatch<ItemPurchaseNotifications>(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, Model);
    }
  }
  
  private void OnInput(ref POINTER_INFO ptr)
  {
    this.ListItem.OnInput(ptr);
  }
  #endregion
  
  #region private methods
  /// <summary>
  /// Walks two containers up from the toggle to the row GameObject, takes its StoreItemsCellView
  /// and caches that view's background button.
  /// </summary>
  private UIListItem ListItem
  {
    get 
    {
      if(m_listItem == null)
      {
        IUIObject rowContainer = View.SelectToggle.Container.Container;
        StoreItemsCellView cellView = rowContainer.gameObject.GetComponent<StoreItemsCellView>();
        m_listItem = cellView.CellViewBkg.Button;
      }
      return m_listItem;
    }
  }
  #endregion
}
