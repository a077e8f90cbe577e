/*
 * Presents the avatar item store, where tab buttons pick an item type and a list presenter shows
 * items of that type from the ItemStoreModel on this GameObject. Setup starts the player info bar,
 * the purchase dialog sequence and the list presenter. Once the screen has loaded, the default tab
 * is turned on and SetActiveItemType shows a loading circle, asks the AvatarClosetModel to load
 * packs of that type and rebuilds the list. NewStoreDataAvailableEvent from the closet model
 * rebuilds the list again and hides the circle. Leaving the screen swaps or drops worn items that
 * are not owned, saves the avatar configuration and unloads closet items the avatar does not wear.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemStorePresenter : SongMgmtScreenPresenter<ItemStoreModel, ItemStoreView> {
  // localization strings
  private const string LS_TITLE = "ISTitle";
  private const string LS_TAB_ACCESSORY = "ISTabAccessory";
  private const string LS_TAB_BOTTOM = "ISTabBottom";
  private const string LS_TAB_EYEWEAR = "ISTabEyewear";
  private const string LS_TAB_FOOTWEAR = "ISTabFootwear";
  private const string LS_TAB_HEADWEAR = "ISTabHeadwear";
  private const string LS_TAB_PROP = "ISTabProp";
  private const string LS_TAB_TOP = "ISTabTop";
  private const string LS_AVATAR_BUTTON = "ISAvatarButton";

  // constants to be set by the parent scene
  public PurchaseItemDialogSequencePresenter m_purchaseItemDialogSequencePresenter;
  public LL2PlayerInfoPresenter m_playerInfoBar;
  /// <summary>
  /// Tab shown first on each visit. Setup and unbind set the static filter to Top when this is
  /// Prop, and to Prop otherwise, so the filter differs from it when ScreenGoLoaded calls
  /// SetActiveItemType.
  /// </summary>
  public AvatarItemType m_defaultItemType;
  
  // Manage the individual buttons
  private Dictionary<UIRadioBtn, AvatarItemType> m_itemTypeTabButtons;
  /// <summary>
  /// Taken from the items list view in ScreenGoSetup and cleared on unbind. SetActiveItemType and
  /// OnNewStoreDataAvailable call Reset and then Go on it to rebuild the rows.
  /// </summary>
  private StoreItemsListPresenter m_listPresenter;
  
  #region implemented abstract members of Presenter
  public override Place Place {
    get {
      return ItemStoreScreen.PLACE;
    }
  }
  public override ItemStoreModel Model
  {
    get
    {
      // Fetched with GetComponent on each access, so Model is the ItemStoreModel on this same
      // GameObject.
      return gameObject.GetComponent<ItemStoreModel>();
    }
  }
  protected override int ScreenPanelIndex 
  {
    get { return ScreenMenuManager.PANEL_ITEM_STORE; }
  }
  protected override bool DisplaysLogo 
  {
    get { return false; }
  }
  
  protected override void ScreenBind()
  {
    m_view.CustomAvatarButton.SetValueChangedDelegate(OnAvatarCustomClicked);
    // Each subscription and listener added here is removed in ScreenUnbind, so the closet model
    // and the bus stop calling into a screen that has left.
    ServiceLocator.Get.GetService<AvatarClosetModel>().NewStoreDataAvailableEvent += OnNewStoreDataAvailable;
    // StoreItemSubCellPresenter dispatches this notification when its buy button finds the server
    // unreachable, and the handler passes it to the base network failure handling.
    NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.ITEM_STORE_INTERNET_FAIL_NOTIFICATION, OnPurchaseFailNoInternet);

  }
  
  protected override void ScreenGoSetup()
  {
    // get the item model
    LL2PlayerInfoModel model = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
    
    // The title is set on the shared player info model before GoWith, so the bar starts with the
    // store title.
    model.ScreenTitle = LStr.Get(LS_TITLE);
    // initialize the player info bar
    m_playerInfoBar.GoWith(model);
    m_playerInfoBar.ReportInternetDrops = true;
    
    // The purchase dialog sequence is reset, bound and started on each visit, and it is unbound in
    // ScreenUnbind.
    m_purchaseItemDialogSequencePresenter.Reset();
    m_purchaseItemDialogSequencePresenter.Bind();
    m_purchaseItemDialogSequencePresenter.Go();
    
    // initialize the item types lists
    m_listPresenter = m_view.ItemsList.Presenter as StoreItemsListPresenter;
    // The list presenter needs Model before Bind and Go, because its rows are built from
    // Model.FilteredItems and Model.Avatar.
    m_listPresenter.Model = Model;
    m_listPresenter.Bind();
    // The static filter may already hold the default type, as on a first visit; set to another
    // type, the default type's list is filled when the screen has loaded.
    ItemStoreModel.FilterByItemType = (m_defaultItemType == AvatarItemType.Prop) ? AvatarItemType.Top : AvatarItemType.Prop;

    // setup the localization strings
    m_view.CustomAvatarButton.Text = LStr.Get(LS_AVATAR_BUTTON);
    
    // Rebuilt on each visit. OnItemTypeTabClicked looks up the clicked radio button here to find
    // its item type.
    m_itemTypeTabButtons = new Dictionary<UIRadioBtn, AvatarItemType>();
    m_itemTypeTabButtons.Add(m_view.AccessoryTabButton, AvatarItemType.Accessory);
    m_itemTypeTabButtons.Add(m_view.BottomTabButton, AvatarItemType.Bottom);
    m_itemTypeTabButtons.Add(m_view.FootwearTabButton, AvatarItemType.Footwear);
    m_itemTypeTabButtons.Add(m_view.HeadwearTabButton, AvatarItemType.Headwear);
    m_itemTypeTabButtons.Add(m_view.PropTabButton, AvatarItemType.Prop);
    m_itemTypeTabButtons.Add(m_view.TopTabButton, AvatarItemType.Top);

    m_view.AccessoryTabButton.Text = LStr.Get(LS_TAB_ACCESSORY);
    m_view.BottomTabButton.Text = LStr.Get(LS_TAB_BOTTOM);
    m_view.FootwearTabButton.Text = LStr.Get(LS_TAB_FOOTWEAR);
    m_view.HeadwearTabButton.Text = LStr.Get(LS_TAB_HEADWEAR);
    m_view.PropTabButton.Text = LStr.Get(LS_TAB_PROP);
    m_view.TopTabButton.Text = LStr.Get(LS_TAB_TOP);
  }
  
  protected override void ScreenGoLoaded()
  {
    // do needed work after server data is done loading
    // make sure the tabs are appropriately displayed
    foreach(KeyValuePair<UIRadioBtn, AvatarItemType> pair in m_itemTypeTabButtons)
    {
      // Only the default type's radio button is turned on, and the click delegate is attached in
      // the same pass.
      pair.Key.Value = (pair.Value == m_defaultItemType);
      pair.Key.SetValueChangedDelegate(OnItemTypeTabClicked);
    }

    // SetActiveItemType only reloads on a change; ScreenGoSetup set the filter to another type.
    SetActiveItemType(m_defaultItemType);
  }

  protected override void ScreenUnbind()
  {
    ServiceLocator.Get.GetService<AvatarClosetModel>().NewStoreDataAvailableEvent -= OnNewStoreDataAvailable;
    // FilterByItemType is static and outlives this screen. Setting it here to a type other than
    // the default makes the next visit's SetActiveItemType reload.
    ItemStoreModel.FilterByItemType = (m_defaultItemType == AvatarItemType.Prop) ? AvatarItemType.Top : AvatarItemType.Prop;

    // Unowned items are swapped or dropped before SaveConfiguration and UnLoadAllItemsBut, so both
    // the saved configuration and the set of items kept loaded come from the adjusted item ids.
    RemoveUnpurchasedItems();
    Model.Avatar.SaveConfiguration();
    // remove delegates
    m_view.CustomAvatarButton.SetValueChangedDelegate(null);

    // free up this item stores memory
    ServiceLocator.Get.GetService<AvatarClosetModel>().UnLoadAllItemsBut(Model.Avatar.Config.ItemIds.ToArray());

    m_purchaseItemDialogSequencePresenter.Unbind();
    
    foreach(UIRadioBtn btn in m_itemTypeTabButtons.Keys)
    {
      btn.SetValueChangedDelegate(null);
    }
    
    // The list presenter exists only after ScreenGoSetup, and it is cleared below, so this guard
    // covers an unbind that has no matching setup.
    if(m_listPresenter != null)
    {
      m_listPresenter.Unbind();
      m_listPresenter = null;
    }

    m_playerInfoBar.Unbind();
    NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.ITEM_STORE_INTERNET_FAIL_NOTIFICATION, OnPurchaseFailNoInternet);

  }
  # endregion
  
  # region event handling interface
  private void OnItemTypeTabClicked(IUIObject o)
  {
    UIRadioBtn btn = o as UIRadioBtn;
    // Only a button whose value is now on changes the item type, and a change to off is ignored.
    if(btn.Value)
    {
      SetActiveItemType(m_itemTypeTabButtons[btn]);
    }
  }
  
  private void OnAvatarCustomClicked(IUIObject o)
  {
    GoToPlace(AvatarCustomizationScreen.PLACE);
  }
  #endregion
  
  #region custom methods
  
  /// <summary>
  /// Example: with a default of Headwear, setup leaves the filter at Prop, so the call from
  /// ScreenGoLoaded loads Headwear. Clicking the tab that is already active changes nothing. The
  /// loading circle shown here is hidden by OnNewStoreDataAvailable.
  /// </summary>
  private void SetActiveItemType(AvatarItemType itemType)
  {
    // update state
    if(itemType != ItemStoreModel.FilterByItemType)
    {
      DisplayLoadingCircle(true);

      // The filter is set first because sub cells read it in OnSelectChanged to know which type
      // the remove entry clears.
      ItemStoreModel.FilterByItemType = itemType;
      Debug.Log("[" + GetType() + "] - " + (GetType() + "::SetActiveItemType()")+itemType);
      // The list is rebuilt at once from the data already held, and OnNewStoreDataAvailable
      // rebuilds it again when new store data arrives.
      ServiceLocator.Get.GetService<AvatarClosetModel>().LoadPacksByType(itemType);

      // tell the presenter
      m_listPresenter.Reset();
      m_listPresenter.Go();
    }
 
  }
  /// <summary>
  /// Walks a copy of AllItems and acts on each unowned item whose id is in the avatar
  /// configuration. Tops, bottoms, footwear and props get the gender's default item at index 0, 1,
  /// 2 and 3 respectively, and any other type has its id removed. For example, a male avatar
  /// wearing an unowned prop gets defaultItemsMale[3]. The configuration is applied once, after the
  /// loop.
  /// </summary>
  private void RemoveUnpurchasedItems()
  {
    foreach(ClosetItem item in Model.AllItems.ToArray())
    {            
      if(item.Owned == false && Model.Avatar.Config.ItemIds.Contains(item.ItemId))
      {
        switch(item.ItemType) 
        {
          case AvatarItemType.Top:
            if(Model.Avatar.IsFemale)
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsFemale[0]);
            }
            else
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsMale[0]);
            }
            break;
          case AvatarItemType.Bottom:
            if(Model.Avatar.IsFemale)
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsFemale[1]);
            }
            else
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsMale[1]);
            }
            break;
          case AvatarItemType.Prop:
            if(Model.Avatar.IsFemale)
            {

              Model.Avatar.AddItem(AvatarModel.defaultItemsFemale[3]);
            }
            else
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsMale[3]);
            }
            break;
          case AvatarItemType.Footwear:
            if(Model.Avatar.IsFemale)
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsFemale[2]);
            }
            else
            {
              Model.Avatar.AddItem(AvatarModel.defaultItemsMale[2]);
            }
            break;
          default:
            Model.Avatar.Config.ItemIds.Remove(item.ItemId);
            break;
        }
      }
    }

    Model.Avatar.ApplyConfig(false);
  }
  
  #endregion

  /// <summary>
  /// Rebuilds the rows from the new data and hides the loading circle that SetActiveItemType
  /// showed.
  /// </summary>
  private void OnNewStoreDataAvailable(object sender, System.EventArgs args)
  {
    Debug.Log("[" + GetType() + "] - " + (GetType() + "::OnNewStoreDataAvailable() - New store data available. Reloading list."));
    m_listPresenter.Reset();
    m_listPresenter.Go();
    DisplayLoadingCircle(false);
  }

	private void OnPurchaseFailNoInternet(Notification n)
	{
	  OnModelLoadFailNetwork();
	}
}
