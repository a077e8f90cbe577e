using System;
using System.Collections.Generic;
using LL;

/// <summary>
/// Clothing store screen: tabs filter the item list by avatar item type, and leaving the screen
/// strips any unowned items the avatar was trying on before saving.
/// </summary>
public class DLItemStorePresenter : SongMgmtScreenPresenter<ItemStoreModel, ItemStoreView>
{
    public PurchaseItemDialogSequencePresenter m_purchaseItemDialogSequencePresenter;    
    public AvatarItemType m_defaultItemType;
    public DLPlayerInfoPresenter m_playerInfoPresenter;    	
    
    private const string LS_TITLE = "ISTitle"; 
    private const string LS_TAB_ACCESSORY = "ISTabAccessory";
    private const string LS_TAB_BOTTOM = "ISTabBottom";
    private const string LS_TAB_EYEWEAR = "ISTabEyewear";
    private const string LS_TAB_FOOTWEAR = "ISTabFootwear";
    private const string LS_TAB_HEADWEAR = "ISTabHeadwear";
    private const string LS_TAB_PROP = "ISTabProp";
    private const string LS_TAB_TOP = "ISTabTop";

    private Dictionary<UIRadioBtn, AvatarItemType> m_itemTypeTabButtons;
    private StoreItemsListPresenter m_listPresenter;

    public override Place Place
    {
        get { return ItemStoreScreen.PLACE; }
    }

    public override ItemStoreModel Model
    {
        get { return gameObject.GetComponent<ItemStoreModel>(); }        
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_ITEM_STORE; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    /// <summary>
    /// The purchase dialog sequence is reset, bound and started before the list presenter so it is
    /// live while items are listed.
    /// </summary>
    protected override void ScreenBind()
    {
        m_purchaseItemDialogSequencePresenter.Reset();
        m_purchaseItemDialogSequencePresenter.Bind();
        m_purchaseItemDialogSequencePresenter.Go();

        // bind item list presenter
        
        m_listPresenter = m_view.ItemsList.Presenter as StoreItemsListPresenter;
        // The list presenter reads the same ItemStoreModel this screen uses.
        m_listPresenter.Model = Model;
        m_listPresenter.Bind();
        // The static filter may already hold the default type, as on a first visit; set to a type
        // without a tab, the default type's list is filled when the screen has loaded.
        ItemStoreModel.FilterByItemType = AvatarItemType.Eyewear;

        ServiceLocator.Get.GetService<AvatarClosetModel>().NewStoreDataAvailableEvent += OnNewStoreDataAvailable;
    }

    /// <summary>
    /// The tab map is rebuilt on every Go; ScreenGoLoaded and ScreenUnbind read it, so it must
    /// exist before either runs.
    /// </summary>
    protected override void ScreenGoSetup()
    {
        m_playerInfoPresenter.GoWith(NoModel.INSTANCE);

        // Eyewear has no tab here, so LS_TAB_EYEWEAR is never shown; adding the same button twice
        // would throw in Dictionary.Add.
        m_itemTypeTabButtons = new Dictionary<UIRadioBtn, AvatarItemType>();

        m_itemTypeTabButtons.Add(m_view.AccessoryTabButton, AvatarItemType.Accessory);
        m_itemTypeTabButtons.Add(m_view.BottomTabButton, AvatarItemType.Bottom);
        m_itemTypeTabButtons.Add(m_view.FootwearTabButton, AvatarItemType.Footwear);
        m_itemTypeTabButtons.Add(m_view.HeadwearTabButton, AvatarItemType.Headwear);        
        m_itemTypeTabButtons.Add(m_view.PropTabButton, AvatarItemType.Prop);
        m_itemTypeTabButtons.Add(m_view.TopTabButton, AvatarItemType.Top);        
    }

    /// <summary>
    /// Only the tab matching m_defaultItemType starts switched on.
    /// </summary>
    protected override void ScreenGoLoaded()
    {
        m_view.AccessoryTabButton.Text = LStr.Get(LS_TAB_ACCESSORY);
        m_view.BottomTabButton.Text = LStr.Get(LS_TAB_BOTTOM);
        m_view.FootwearTabButton.Text = LStr.Get(LS_TAB_FOOTWEAR);
        m_view.HeadwearTabButton.Text = LStr.Get(LS_TAB_HEADWEAR);        
        m_view.PropTabButton.Text = LStr.Get(LS_TAB_PROP);
        m_view.TopTabButton.Text = LStr.Get(LS_TAB_TOP);

        foreach (KeyValuePair<UIRadioBtn, AvatarItemType> tabBtns in m_itemTypeTabButtons)
        {
            UIRadioBtn tabBtn = tabBtns.Key;
            AvatarItemType itemType = tabBtns.Value;

            // setup on state           
            tabBtn.Value = (itemType == m_defaultItemType);

            // setup clicks
            tabBtn.SetValueChangedDelegate(OnItemTypeTabClicked);
        }         
        
        SetActiveItemType(m_defaultItemType);
    }

    /// <summary>
    /// Unpurchased try-ons are removed before the configuration is saved, so a saved avatar only
    /// ever keeps owned items from this store.
    /// </summary>
    protected override void ScreenUnbind()
    {
        m_playerInfoPresenter.Unbind();

        ServiceLocator.Get.GetService<AvatarClosetModel>().NewStoreDataAvailableEvent -= OnNewStoreDataAvailable;
        // The filter is static: set to a type without a tab, the next visit's default type fills
        // the list again.
        ItemStoreModel.FilterByItemType = AvatarItemType.Eyewear;
        
        RemoveUnpurchasedItems();

        Model.Avatar.SaveConfiguration();        

        m_purchaseItemDialogSequencePresenter.Unbind();

        // Tab delegates are cleared so a stale screen gets no clicks.
        foreach (UIRadioBtn radioBtn in m_itemTypeTabButtons.Keys)
        {
            radioBtn.SetValueChangedDelegate(null);
        }

        if (m_listPresenter != null)
        {
            m_listPresenter.Unbind();
            m_listPresenter = null;
        }
    }

    /// <summary>
    /// Radio buttons also raise this when switched off; only the newly selected one changes the
    /// filter.
    /// </summary>
    private void OnItemTypeTabClicked(IUIObject o)
    {
        UIRadioBtn uiRadioBtn = o as UIRadioBtn;
        if (uiRadioBtn.Value)
        {          
            SetActiveItemType(m_itemTypeTabButtons[uiRadioBtn]);            
        }        
    }

    /// <summary>
    /// The type's server packs load in the background; the list is filled again when they come.
    /// </summary>
    private void SetActiveItemType(AvatarItemType itemType)
    {   
        if (itemType != ItemStoreModel.FilterByItemType)
        {
            ItemStoreModel.FilterByItemType = itemType;
            ServiceLocator.Get.GetService<AvatarClosetModel>().LoadPacksByType(itemType);
        
            // refresh the list to show items of the new type
            m_listPresenter.Reset();
            m_listPresenter.Go();
        }
    }

    private void OnNewStoreDataAvailable(object sender, EventArgs args)
    {
        m_listPresenter.Reset();
        m_listPresenter.Go();
    }

    private void RemoveUnpurchasedItems()
    {
        // remove unowned items that were tried out during the the current closet session
        foreach (ClosetItem item in Model.AllItems.ToArray())  // retrieve a new array because the enumeration may change during loop execution 
        {
            // Owned items and items not worn are left alone.
            if (item.Owned == false && Model.Avatar.Config.ItemIds.Contains(item.ItemId))
            {
                Model.Avatar.Config.ItemIds.Remove(item.ItemId);
            }
        }

        // Reapplies the trimmed configuration to the avatar; the flag value is passed as false.
        Model.Avatar.ApplyConfig(false);
    }
}
