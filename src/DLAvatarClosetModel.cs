/*
 * Keeps the avatar item packs the closet shows, keyed by item id, and loads their assets in
 * coroutines. A full load first registers the inspector-set preloaded packs, then merges the
 * server store list, then loads thumbnails and bundles for the ids in the saved avatar config.
 * Preloaded packs are never replaced by server data, loaded or unloaded here. m_StopAllLoads is
 * shared by every load run: UnLoadAllItemsBut raises it and each new run clears it.
 * NewStoreDataAvailableEvent is raised after purchases and after load runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DLAvatarClosetModel : AbstractCoLoadableModel, AvatarClosetModel
{
	public PreloadedAvatarItemPack[] preloadedItemPacks;
	/// <summary>
	/// When true, the event is also raised after each single item finishes loading, not only once
	/// at the end of a run.
	/// </summary>
	public bool aggressivelyUpdateStoreOnNewData = false;
	public Texture2D DefaultThumbnail = null;
	public AvatarItem DefaultAvatarItem = null;
	
	/// <summary>
	/// Created lazily by ItemPacks with IntEqualityComparer; holds preloaded and server packs in
	/// one map.
	/// </summary>
	private Dictionary<int, IAvatarItemPack> _itemPacks;
	/// <summary>
	/// Checked only after an item finishes loading, so a raised flag ends a run between items and
	/// never in the middle of one.
	/// </summary>
	private bool m_StopAllLoads = false;
	
	public event EventHandler NewStoreDataAvailableEvent;
	
	public Dictionary<int, IAvatarItemPack> ItemPacks
	{
		get
		{
			if (_itemPacks == null)
				_itemPacks = new Dictionary<int, IAvatarItemPack>(new IntEqualityComparer());
			return _itemPacks;
		}
	}
	
	public ClosetItem SelectedItem
	{
		get;
		set;
	}
	
	private AccountModel AccountModel
	{
		get { return ServiceLocator.Get.GetService<AccountModel>(); }
	}

    public IEnumerator PurchaseItem(ClosetItem item)
    {
        PurchaseAvatarPackRequest purchaseReq =
            ServiceLocator.Get.GetService<ItemStoreService>().PurchaseAvatarPack(AccountModel.UUID, item.ItemId);

        yield return StartCoroutine(purchaseReq.Execute(this));

        // Both outcomes dispatch a notification and raise the event below; only success marks the
        // pack owned and stores the new balance for the currency type the server reports.
        if (purchaseReq.Success)
        {
            ItemPacks[item.ItemId].Owned = true;

            if (purchaseReq.MappedObject.Payload.CurrencyType == ItemPurchaseCurrency.GoldNotes)
            {
                ServiceLocator.Get.GetService<MyGoldNotesModel>().UpdateQty(purchaseReq.MappedObject.Payload.NewBalance, true);
            }
            else if (purchaseReq.MappedObject.Payload.CurrencyType == ItemPurchaseCurrency.SilverStars)
            {
                ServiceLocator.Get.GetService<MySilverStarsModel>().UpdateQty(purchaseReq.MappedObject.Payload.NewBalance, true);
            }
        	
        	NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, item.ItemId);
        }
        else
        {
        	NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, item.ItemId);
        }
        
        if (NewStoreDataAvailableEvent != null)
		{
			NewStoreDataAvailableEvent(this, EventArgs.Empty);
		}
    }
	
	public IEnumerator ReloadIfServerNeverContacted()
	{
		// Server packs add keys only for ids that are not preloaded, so a count no larger than the
		// preloaded array means no server pack was merged; e.g. 3 preloaded packs and 3 entries
		// triggers a reload.
		if (ItemPacks.Count <= preloadedItemPacks.Length)
		{
			SetIsLoaded(false);
			
			yield return StartCoroutine(LoadAvatarStoreFromServer());
			
			LoadSuccess();
		}
		
		yield break;
	}
	
	protected override IEnumerator DoLoadCoroutine()
	{
		LoadPreloadedItems();
		
		// Runs after the preloaded packs are registered so LoadAvatarPackItems can skip their ids.
		yield return StartCoroutine(LoadAvatarStoreFromServer());
		
		string savedConfigJson = PlayerPrefs.GetString("AvatarConfig");
		int[] ItemLoadList = AvatarModel.GetSavedConfig(savedConfigJson).ItemIds.ToArray();
		
		// Cleared before the run so an earlier UnLoadAllItemsBut does not stop this run after its
		// first item.
		m_StopAllLoads = false;
		yield return StartCoroutine(DoLoadAvatarItems(ItemLoadList));
		
		LoadSuccess();
	}
	
	protected override void LoadSuccess()
	{
	    base.LoadSuccess();
	}
	
	protected override void DoUnload()
	{

	}

	public void LoadPacksByType(AvatarItemType itemType)
	{
		List<int> TypeList = new List<int>();
		
		foreach(KeyValuePair<int,IAvatarItemPack> pair in ItemPacks)
		{
			if (pair.Value.ItemType == itemType)
			{
				TypeList.Add(pair.Key);
			}
		}
		
		m_StopAllLoads = false;
		// Started without waiting, so this returns before any item has loaded.
		StartCoroutine(DoLoadAvatarItems(TypeList.ToArray()));
	}

	public int GetPreloadedItemNumberForType(AvatarItemType type)
	{
		// Returns the id of the last preloaded pack of that type, or -1 when none matches.
		int itemNum = -1;
		
		foreach(PreloadedAvatarItemPack pack in preloadedItemPacks)
		{
			if (pack.ItemType == type)
				itemNum = pack.Id;
		}
		
		return itemNum;
	}
	
	public IAvatarItemPack GetItemData(int itemID)
	{
		if (ItemPacks.ContainsKey(itemID) == false)
		{
			// Unknown ids fall back to the first preloaded pack, so the preloaded array must not
			// be empty.
			return preloadedItemPacks[0];
		}
		else
		{
			return ItemPacks[itemID];
		}
	}
	
	public bool IsItemLoaded(int itemID)
	{
		if (ItemPacks.ContainsKey(itemID) == false)
		{
			return false;
		}
		
		return ItemPacks[itemID].Loaded;
	}

	public void UnLoadAllItemsBut(int[] ItemsToKeep)
	{
		// An empty keep list becomes the first preloaded pack's id.
		if (ItemsToKeep.Length == 0)
			ItemsToKeep = new int[] {preloadedItemPacks[0].Id};
		
		m_StopAllLoads = true;
		
		// Example: preloaded ids 1 and 2, keep [5], loaded packs 1, 2, 5 and 7: only 7 is unloaded
		// and marked not loaded.
		foreach(KeyValuePair<int,IAvatarItemPack> pair in ItemPacks)
		{
			//don't unlaod the items we want to keep
			bool Unload = true;
			
			for(int i=0;i<ItemsToKeep.Length;i++)
			{
				if (ItemsToKeep[i] == pair.Value.Id)
					Unload = false;
				
				if (IsPreloaded(pair.Value.Id))
					Unload = false;
			}
			
			if (Unload == true)
			{
				if (pair.Value.Loaded == true)
				{
					pair.Value.UnLoad(DefaultThumbnail, DefaultAvatarItem);
					pair.Value.Loaded = false;
				}
			}
		}
	}

	private void LoadPreloadedItems()
	{
		Debug.Log (string.Format("AvatarClosetModel.LoadPreloadedItems() - Loading {0} items", preloadedItemPacks.Length));
		foreach (PreloadedAvatarItemPack pack in preloadedItemPacks)
		{
			ItemPacks[pack.Id] = pack;
		}
	}
	
	private IEnumerator LoadAvatarStoreFromServer()
	{
		Debug.Log ("AvatarClosetModel.LoadAvatarStoreFromServer() - Loading avatar store from server...");
		GetAvatarStoreRequest storeReq = ServiceLocator.Get.GetService<ItemStoreService>().GetAvatarStore(AccountModel.UUID);
		
		yield return StartCoroutine(storeReq.Execute(this));
		
		if (!storeReq.IsError)
		{
			List<IAvatarItemPack> packs = storeReq.MappedObject;
		
			if (packs != null)
			{
				LoadAvatarPackItems(packs);
			}
		}
		else
		{
			Debug.LogError(string.Format("Unable to retrieve avatar store from server: {0} - {1}", storeReq.ErrorType, storeReq.Error));
		}
	}
	
	private void LoadAvatarPackItems(List<IAvatarItemPack> packs)
	{
		Debug.Log (string.Format("Loading {0} items from avatar store response.", packs.Count));
		foreach (IAvatarItemPack pack in packs)
		{
			if (IsPreloaded(pack.Id) == false)
			{
				ItemPacks[pack.Id] = pack;
				// Each merged pack is reset to the default thumbnail and item; DoLoadAvatarItems
				// later fetches its own assets.
				pack.UnLoad(DefaultThumbnail, DefaultAvatarItem);
			}
		}
	}

	private IEnumerator DoLoadAvatarItems(int[] ItemsToLoad)
	{

		Debug.Log ("[" + Time.time + "] - " + this.GetType() + "::DoLoadAvatarItems() started");

		foreach (int itemNum in ItemsToLoad)
		{
			
			Debug.Log ("[" + Time.time + "] - " + this.GetType() + "::DoLoadAvatarItems() item number - " + itemNum);

			// Missing ids, packs already loaded and preloaded packs are skipped without yielding.
			if (ItemPacks.ContainsKey(itemNum) && (ItemPacks[itemNum].Loaded == false))
			{
				
				//don't load preloaded items
				if (IsPreloaded(itemNum) == false)
				{

					Debug.Log ("[" + Time.time + "] - " + this.GetType() + "::DoLoadAvatarItems() Loading item - " + itemNum);

					// The thumbnail is loaded before the bundle, and Loaded is set only after both
					// finish.
					yield return StartCoroutine(ItemPacks[itemNum].LoadThumbnail());
					yield return StartCoroutine(ItemPacks[itemNum].LoadItemBundle());
					ItemPacks[itemNum].Loaded = true;
					
					if (aggressivelyUpdateStoreOnNewData && NewStoreDataAvailableEvent != null)
					{
						NewStoreDataAvailableEvent(this, EventArgs.Empty);
					}
					
					if (m_StopAllLoads == true)
						break;
				}
			}
		}
		
		// Raised once at the end even when the run stopped early or loaded nothing.
		if (NewStoreDataAvailableEvent != null)
		{
			NewStoreDataAvailableEvent(this, EventArgs.Empty);
		}
	}
	
	private bool IsPreloaded(int idNum)
	{
		bool IsPreloaded = false;
		
		foreach (PreloadedAvatarItemPack pack in preloadedItemPacks)
		{
			if (pack.Id == idNum)
			{
				IsPreloaded = true;
			}
		}
		
		return IsPreloaded;
	}
	

}
