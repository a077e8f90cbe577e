/*
 * Co-loadable closet model holding item packs keyed by integer ID and the selected item. It offers
 * purchase and reload coroutines and an event raised when new store data arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface AvatarClosetModel : CoLoadableModel
{
	event EventHandler NewStoreDataAvailableEvent;
	ClosetItem SelectedItem { get; set; }
	Dictionary<int, IAvatarItemPack> ItemPacks {get;}
	IAvatarItemPack GetItemData (int itemID);
	int GetPreloadedItemNumberForType (AvatarItemType type);

	IEnumerator PurchaseItem (ClosetItem item);
	
	void UnLoadAllItemsBut (int[] itemIds);
	
	void LoadPacksByType (AvatarItemType itemType);
	
	IEnumerator ReloadIfServerNeverContacted ();
}
