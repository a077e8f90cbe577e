/*
 * Builds the item lists for an avatar item store. AllItems wraps each loaded item pack of the
 * shared AvatarClosetModel in a new ClosetItem. FilteredItems narrows that list to the static
 * FilterByItemType and to items usable by the body type of the scene's avatar. Loading first
 * checks that the server can be reached and fails with a network error if it can't; otherwise it
 * waits for the closet model's reload coroutine before reporting success.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ItemStoreModel : AbstractCoLoadableModel
{
	/// <summary>
	/// Static, so one filter value is shared by every store instance.
	/// </summary>
	public static AvatarItemType FilterByItemType
	{
		get; set;
	}

	AvatarModel avatarModel;
	
	public AvatarModel Avatar
	{
		get
		{
			// The scene is searched only while the cached field is null, so after a successful
			// lookup later reads reuse the same avatar.
			if(avatarModel == null)
			{
				avatarModel = FindObjectOfType(typeof(AvatarModel)) as AvatarModel;
			}
			return avatarModel;
		}
	}
	
	public List<ClosetItem> FilteredItems
	{
		get
		{
			List<ClosetItem> filteredItems = new List<ClosetItem>();
			if(Avatar == null || Avatar.Body == null)
			{
				Debug.LogError("[" + Time.time + "] " + GetType() + "::FilteredItems associated avatar model is null!");
				return filteredItems;
			}
			if(Avatar.Body == null)
			{
				Debug.LogError("[" + Time.time + "] " + GetType() + "::FilteredItems associated avatar body is null!");
				return filteredItems;
			}
			foreach(ClosetItem item in AllItems)
			{
				if(item.ItemType == FilterByItemType)
				{
					// A male avatar gets only MaleUsable items and a female avatar only
					// FemaleUsable ones. An item with the right type but only FemaleUsable set is
					// left out for a male body, and any other body type matches nothing.
					if((Avatar.Body.bodyType == AvatarBodyType.Male && item.MaleUsable) || 
						(Avatar.Body.bodyType == AvatarBodyType.Female && item.FemaleUsable))
					{
						filteredItems.Add(item);
					}
				}
			}
			return filteredItems;
		}
	}
	
	public List<ClosetItem> AllItems
	{
		get
		{
			AvatarClosetModel closetModel = ServiceLocator.Get.GetService<AvatarClosetModel>();
			List<ClosetItem> allItems = new List<ClosetItem>();
			
			foreach(IAvatarItemPack item in closetModel.ItemPacks.Values)
			{
				// Packs that are not loaded yet are skipped, so the list can grow between calls.
				if(item.Loaded)
				{
					allItems.Add(new ClosetItem(item));
				}
			}
			
			return allItems;
		}
	}
	
	protected override IEnumerator DoLoadCoroutine()
	{
		if(!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
		{
			Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine() Internet is down");
			LoadFail(ErrorType.NETWORK, "No Internet");
			yield break;
		}
		
		Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine() Internet is up");
		
		AvatarClosetModel closetModel = ServiceLocator.Get.GetService<AvatarClosetModel>();
		
		yield return StartCoroutine(closetModel.ReloadIfServerNeverContacted());
		
		LoadSuccess();
	}
	
	protected override void DoUnload()
	{
	}
}
