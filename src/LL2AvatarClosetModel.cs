/*
 * Keeps the avatar closet's catalog of item packs, keyed by id, and drives their loading,
 * unloading and purchase through coroutines. A load first registers the packs in
 * preloadedItemPacks. It then fetches the store from the server, falling back to a copy cached in
 * PlayerPrefs. Last, it downloads thumbnails and bundles for the ids in the saved avatar config.
 * ItemPacks is the state every method shares, and m_StopAllLoads lets UnLoadAllItemsBut cut short
 * a running DoLoadAvatarItems. A purchase sets the pack's Owned flag and the matching currency
 * balance, and NewStoreDataAvailableEvent tells listeners to refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LL2AvatarClosetModel : AbstractCoLoadableModel, AvatarClosetModel
{
	//------------------------------ static  ----------------------------//
	
	private const string PLAYER_PREF_ITEM_LIST = "ItemListFromServer";
	/// <summary>
	/// Property names LoadPacksFromPref looks for in the cached JSON; the switch has no default, so
	/// any other property name is skipped and that field keeps its default.
	/// </summary>
	private const string ID_TYPE_TOKEN = "Id";
	private const string NAME_TYPE_TOKEN = "Name";
	private const string PRICE_TYPE_TOKEN = "Price";
	private const string BONUS_TYPE_TOKEN = "Bonus";
	private const string OWNED_TYPE_TOKEN = "Owned";
	private const string ITEM_TYPE_TYPE_TOKEN = "ItemType";
	
	private const string MALE_TYPE_TOKEN = "Male";
	
	private const string FEMALE_TYPE_TOKEN = "Female";
	
	private const string BONUS_TYPE_TYPE_TOKEN = "BonusType";
	
	private const string CURRENCY_TYPE_TYPE_TOKEN = "CurrencyType";
	
	private const string THUMBNAIL_URL_TYPE_TOKEN = "ThumbnailDownloadUrl";
	
	private const string BUNDLE_URL_IOS_TYPE_TOKEN = "BundleDownloadUrlIOS";
	
	private const string BUNDLE_URL_ANDROID_TYPE_TOKEN = "BundleDownloadUrlAndroid";
	
	//------------------------------ instance ----------------------------//
	
	public PreloadedAvatarItemPack[] preloadedItemPacks;

	/// <summary>
	/// When true, NewStoreDataAvailableEvent fires after each item finishes loading as well as once
	/// at the end of the batch.
	/// </summary>
	public bool aggressivelyUpdateStoreOnNewData;

	/*
	 * UI should subscribe to know when the list of items has changed
	 */
	 public event EventHandler NewStoreDataAvailableEvent;

	 /// <summary>
	 /// Passed to UnLoad on every pack that is unloaded or newly registered from the server,
	 /// together with DefaultAvatarItem.
	 /// </summary>
	 public Texture2D DefaultThumbnail;

	 public AvatarItem DefaultAvatarItem;
	
	 /// <summary>
	 /// Set to null by Reload, so the next read of ItemPacks builds a fresh dictionary.
	 /// </summary>
	 private Dictionary<int, IAvatarItemPack> _itemPacks;

	public Dictionary<int, IAvatarItemPack> ItemPacks
	{
		get
		{
			// Created on first access, so callers never get null, even right after Reload.
			if (_itemPacks == null) _itemPacks = new Dictionary<int, IAvatarItemPack>(new IntEqualityComparer());
			return _itemPacks;
		}

	}
	
	public ClosetItem SelectedItem {
		get;
		set;
	}
	
	/// <summary>
	/// Waits for the store service's purchase request. On success it marks the pack owned, writes
	/// the returned balance to the currency model matching the reply, and dispatches a
	/// confirmation. On failure it dispatches a verification failure carrying the request's error
	/// type and message.
	/// </summary>
	public IEnumerator PurchaseItem(ClosetItem item)
	{
		var purchaseReq = ServiceLocator.Get.GetService<ItemStoreService>().PurchaseAvatarPack(AccountModel.UUID, item.ItemId);
		
		yield return StartCoroutine(purchaseReq.Execute(this));

		if (purchaseReq.Success)
		{
			Debug.Log("["+Time.time+"] - "+GetType()+"::PurchaseItem() success");

			// The indexer throws KeyNotFoundException if the id is not in ItemPacks when the
			// request completes.
			ItemPacks[item.ItemId].Owned = true;

            // The parser maps every currency string except silver stars to GoldNotes, so a reply
            // that carried a currency attribute reaches one of these two branches.
            if (purchaseReq.MappedObject.Payload.CurrencyType == ItemPurchaseCurrency.GoldNotes)
            {
                var goldNotes = ServiceLocator.Get.GetService<MyGoldNotesModel>();
                goldNotes.UpdateQty(purchaseReq.MappedObject.Payload.NewBalance, true);
            }
            else if (purchaseReq.MappedObject.Payload.CurrencyType == ItemPurchaseCurrency.SilverStars)
            {
                var silverStars = ServiceLocator.Get.GetService<MySilverStarsModel>();
                silverStars.UpdateQty(purchaseReq.MappedObject.Payload.NewBalance, true);
            }

			NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, item.ItemId);

			if (NewStoreDataAvailableEvent != null) 
				NewStoreDataAvailableEvent(this, EventArgs.Empty);
		}
		else
		{
			Debug.Log("["+Time.time+"] - "+GetType()+"::PurchaseItem() failed");
			var errorClass = new PurchaseVerificationError(purchaseReq.ErrorType, purchaseReq.Error);
			NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, errorClass);
		}
	}
	
	/// <summary>
	/// A count no greater than the preloaded count means no server pack was ever added. For
	/// example, 3 preloaded and 3 entries. In that case it refetches the store, marking the model
	/// not loaded until the fetch ends.
	/// </summary>
	public IEnumerator ReloadIfServerNeverContacted()
	{
		if (ItemPacks.Count <= preloadedItemPacks.Length)
		{
			SetIsLoaded(false);
			yield return StartCoroutine(LoadAvatarStoreFromServer());
			LoadSuccess();
		}

	}
	
	/// <summary>
	/// Unloads every non-preloaded pack; the empty keep list becomes the first preloaded pack. It
	/// then clears generated textures, drops the dictionary, cancels any running load and restarts
	/// the load cycle.
	/// </summary>
	public override void Reload()
	{
		UnLoadAllItemsBut(new int[0]);
		AvatarItem.ClearRuntimeGeneratedTextures();
        // _itemPacks is non-null here only because UnLoadAllItemsBut above read ItemPacks, which
        // creates it; running this line before that call could throw NullReferenceException.
        _itemPacks.Clear();
		_itemPacks = null;
		CancelLoad();
		Unload();
		Load();
	}
	
	/// <summary>
	/// Preloaded packs go in first so LoadAvatarPackItems can drop server packs with the same ids,
	/// and the store must be fetched before the saved-config ids can be found in ItemPacks.
	/// </summary>
	protected override IEnumerator DoLoadCoroutine()
	{
		LoadPreloadedItems();
		yield return StartCoroutine(LoadAvatarStoreFromServer());

		//then load whatever items saved in our last avatar config
		var savedConfigJson = PlayerPrefs.GetString("AvatarConfig");
		var config = AvatarModel.GetSavedConfig(savedConfigJson);
		// Ids missing from ItemPacks are skipped by DoLoadAvatarItems.
		int[] ItemLoadList = config.ItemIds.ToArray();

		// Cleared because UnLoadAllItemsBut, called from Reload, leaves the flag set, which would
		// stop DoLoadAvatarItems after its first download.
		m_StopAllLoads = false;
		yield return StartCoroutine(DoLoadAvatarItems(ItemLoadList));
		LoadSuccess();
	}
	
	protected override void LoadSuccess()
	{
		Debug.Log("["+Time.time+"] " + GetType() + "::LoadSuccess called + rand=" + UnityEngine.Random.value);
		base.LoadSuccess();
	}
	
	protected override void DoUnload(){}

	/// <summary>
	/// Starts loading every known pack of the given type without waiting; completion shows up only
	/// as NewStoreDataAvailableEvent.
	/// </summary>
	public void LoadPacksByType(AvatarItemType itemType)
	{
		var itemsToLoad = new List<int>();
		
		foreach (var pack in ItemPacks) {
			if (pack.Value.ItemType == itemType)
			{
				itemsToLoad.Add(pack.Key);
			}
		}
		m_StopAllLoads = false;
		StartCoroutine(DoLoadAvatarItems(itemsToLoad.ToArray()));
	}

	/// <summary>
	/// Returns the id of the last preloaded pack of that type, or -1 when none matches.
	/// </summary>
	public int GetPreloadedItemNumberForType(AvatarItemType type)
	{
		var toRet = -1;
        foreach (var item in preloadedItemPacks)
        {
            if (item.ItemType == type) toRet = item.Id;
        }
        return toRet;
	}

	/// <summary>
	/// Unknown ids fall back to the first preloaded pack, so preloadedItemPacks must hold at least
	/// one entry.
	/// </summary>
	public IAvatarItemPack GetItemData(int itemID)
	{
		return ItemPacks.ContainsKey(itemID) ? ItemPacks[itemID] : preloadedItemPacks[0];
	}

	public bool IsItemLoaded(int itemID)
	{
		if (ItemPacks.ContainsKey(itemID))
		{
			return ItemPacks[itemID].Loaded;
		}
		return false;
	}

	
	/// <summary>
	/// Unloads each loaded pack whose id is neither in the keep list nor preloaded; an empty list
	/// keeps only the first preloaded pack. Setting m_StopAllLoads makes a running
	/// DoLoadAvatarItems stop once its current item finishes.
	/// </summary>
	public void UnLoadAllItemsBut(int[] ItemsToKeep)
	{
		if (ItemsToKeep.Length == 0)
		{
			ItemsToKeep = new int[]{preloadedItemPacks[0].Id};
		}
		m_StopAllLoads = true;
		
		foreach (var itemKeyValuePair in ItemPacks)
		{
			var doUnload = true;
			for (var i = 0; i < ItemsToKeep.Length; i++)
			{
				if (ItemsToKeep[i] == itemKeyValuePair.Value.Id)
				{
					doUnload = false;
				}
				// ItemsToKeep is never empty here, so this check runs at least once for every
				// pack.
				if (IsPreloaded(itemKeyValuePair.Value.Id))
				{
					doUnload = false;
				}
			}
			if (doUnload && itemKeyValuePair.Value.Loaded)
			{
				itemKeyValuePair.Value.UnLoad(DefaultThumbnail, DefaultAvatarItem);
				itemKeyValuePair.Value.Loaded = false;
			}
		}
	}

	
	/// <summary>
	/// Set by UnLoadAllItemsBut to end DoLoadAvatarItems early; each new load clears it before
	/// starting.
	/// </summary>
	private bool m_StopAllLoads;

	private void LoadPreloadedItems()
	{
		Debug.Log(string.Format("AvatarClosetModel.LoadPreloadedItems() - Loading {0} items",preloadedItemPacks.Length));
		foreach (var item in preloadedItemPacks)
		{
			// Assignment through the indexer overwrites existing entries, so calling this again on
			// reload does not throw on duplicate ids.
			ItemPacks[item.Id] = item;
		}
	}

	/// <summary>
	/// A good response with a body is cached in PlayerPrefs and registered. A good response whose
	/// mapped object is null leaves ItemPacks unchanged. On an error, whatever the cached JSON
	/// parses into is registered instead.
	/// </summary>
	private IEnumerator LoadAvatarStoreFromServer()
	{
		Debug.Log("AvatarClosetModel.LoadAvatarStoreFromServer() - Loading avatar store from server...");
        var storeReq = ServiceLocator.Get.GetService<ItemStoreService>().GetAvatarStore(AccountModel.UUID);
		yield return StartCoroutine(storeReq.Execute(this));
		if (!storeReq.IsError)
		{
			var packs = storeReq.MappedObject;
			if( packs != null ) 
			{
				SavePacksIntoPref(packs);
				LoadAvatarPackItems(packs);
			}
		}
		else
		{
			Debug.LogWarning(string.Format("Unable to retrieve avatar store from server: {0} - {1}", storeReq.ErrorType, storeReq.Error));
			//if we couldn't load things from the server, try the pref (probably won't work, but we should check)
			var packs = LoadPacksFromPref();
			if (packs.Count > 0)
				LoadAvatarPackItems(packs);
		}
	}

	/// <summary>
	/// Adds a List of IAvatarItemPacks to our list of known items.
	/// </summary>
	/// <param name='packs'>
	/// List of IAvatarItemPack objects to add our list of known items.
	/// </param>
	private void LoadAvatarPackItems(List<IAvatarItemPack> packs)
	{
		Debug.Log(string.Format("Loading {0} items from avatar store response.",packs.Count));
		foreach (var pack in packs)
		{
			// Preloaded ids win: a server pack with the same id is dropped, so the preloaded entry
			// stays in place.
			if (!IsPreloaded(pack.Id))
			{
				ItemPacks[pack.Id] = pack;
				// New server packs start unloaded with the default thumbnail and item; their
				// assets download later in DoLoadAvatarItems.
				pack.UnLoad(DefaultThumbnail, DefaultAvatarItem);
            }
		}
	}

	/// <summary>
	/// For each listed id that is known, not loaded and not preloaded, downloads the thumbnail then
	/// the bundle, one item after another. The final event fires even when nothing was loaded or
	/// the loop stopped early.
	/// </summary>
	private IEnumerator DoLoadAvatarItems(int[] ItemsToLoad)
	{
		foreach (var itemNum in ItemsToLoad)
		{
			if (ItemPacks.ContainsKey(itemNum))
				if (!ItemPacks[itemNum].Loaded && !IsPreloaded(itemNum))
				{
					yield return StartCoroutine(ItemPacks[itemNum].LoadThumbnail());
					yield return StartCoroutine(ItemPacks[itemNum].LoadItemBundle());
					ItemPacks[itemNum].Loaded = true;
					if (aggressivelyUpdateStoreOnNewData)
					{
                        if (NewStoreDataAvailableEvent != null) 
						    NewStoreDataAvailableEvent(this, EventArgs.Empty);
					}
					// Checked only after a download completes, so the item in progress always
					// finishes and is marked loaded.
					if (m_StopAllLoads) break;
				}
		}
        if (NewStoreDataAvailableEvent != null)
		    NewStoreDataAvailableEvent(this, EventArgs.Empty);
	}

	/// <summary>
	/// Linear scan of preloadedItemPacks; it keeps looping after a match but the result is the
	/// same.
	/// </summary>
	private bool IsPreloaded(int idNum)
	{
		var toRet = false;
		foreach (var preloadedItem in preloadedItemPacks)
		{
			if (preloadedItem.Id == idNum)
			{
				toRet = true;
			}
		}
		return toRet;
	}

	private void SavePacksIntoPref(List<IAvatarItemPack> packs)
	{
		var packAsJson = JsonUtil.ToJsonArray(packs);
		PlayerPrefs.SetString(PLAYER_PREF_ITEM_LIST, packAsJson);
	}

	/// <summary>
	/// Rebuilds packs by streaming LitJson tokens. Each object start begins a new pack, each
	/// property name reads its value token next, and each object end appends the pack. The casts
	/// expect int, string and bool values, and a different token type throws InvalidCastException.
	/// </summary>
	private List<IAvatarItemPack> LoadPacksFromPref()
	{
		var serverPacks = new List<IAvatarItemPack>();
		var packAsJson = PlayerPrefs.GetString(PLAYER_PREF_ITEM_LIST);
		if (!string.IsNullOrEmpty(packAsJson))
		{
			// Replaced at the first object start; it only collects properties that appear before
			// any object.
			var curPack = new AvatarItemPack();
			
			var jsonReader = new LitJson.JsonReader(packAsJson);
			while (jsonReader.Read())
			{
				if (jsonReader.Token == LitJson.JsonToken.ObjectStart)
				{
					curPack = new AvatarItemPack();
				}
				else if (jsonReader.Token == LitJson.JsonToken.ObjectEnd)
				{
					serverPacks.Add(curPack);
				}
				else if (jsonReader.Token == LitJson.JsonToken.PropertyName)
				{
					string curProperty = jsonReader.Value as string;
					switch (curProperty)
					{
					case ID_TYPE_TOKEN:
						jsonReader.Read();
						curPack.Id = (int)jsonReader.Value;
						break;
					case NAME_TYPE_TOKEN:
						jsonReader.Read();
						curPack.Name = (string)jsonReader.Value;
						break;
					case PRICE_TYPE_TOKEN:
						jsonReader.Read();
						curPack.Price = (int)jsonReader.Value;
						break;
					case BONUS_TYPE_TOKEN:
						jsonReader.Read();
						// Bonus is expected as a string and parsed, with 0 when it doesn't parse.
						curPack.Bonus = TWUtils.ParseFloat((string)jsonReader.Value, 0f);
						break;
					case OWNED_TYPE_TOKEN:
						jsonReader.Read();
						curPack.Owned = (bool)jsonReader.Value;
						break;
					case ITEM_TYPE_TYPE_TOKEN:
						jsonReader.Read();
						// Enum fields are stored as integers and cast back through int.
						curPack.ItemType = (AvatarItemType)(int)jsonReader.Value;
						break;
					case MALE_TYPE_TOKEN:
						jsonReader.Read();
						curPack.Male = (bool)jsonReader.Value;
						break;
					case FEMALE_TYPE_TOKEN:
						jsonReader.Read();
						curPack.Female = (bool)jsonReader.Value;
						break;
					case BONUS_TYPE_TYPE_TOKEN:
						jsonReader.Read();
						curPack.BonusType = (ItemBonusType)(int)jsonReader.Value;
						break;

					case CURRENCY_TYPE_TYPE_TOKEN:
						jsonReader.Read();
						curPack.CurrencyType = (ItemPurchaseCurrency)(int)jsonReader.Value;
						break;
					case THUMBNAIL_URL_TYPE_TOKEN:
						jsonReader.Read();
						curPack.ThumbnailDownloadUrl = (string)jsonReader.Value;
						break;
					case BUNDLE_URL_IOS_TYPE_TOKEN:
						jsonReader.Read();
						curPack.BundleDownloadUrlIOS = (string)jsonReader.Value;
						break;
					case BUNDLE_URL_ANDROID_TYPE_TOKEN:
						jsonReader.Read();
						curPack.BundleDownloadUrlAndroid = (string)jsonReader.Value;
						break;
					}
				}
			}
		}
		return serverPacks;
	}
	
	/// <summary>
	/// Looked up from the service locator on every access instead of being stored.
	/// </summary>
	private AccountModel AccountModel
	{
		get { return ServiceLocator.Get.GetService<AccountModel>(); }
	}
}
