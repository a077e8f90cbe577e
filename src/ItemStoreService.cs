/*
 * Abstract MonoBehaviour that subclasses implement to create store listing and pack purchase
 * requests.
 */
using UnityEngine;

public abstract class ItemStoreService : MonoBehaviour
{
	public abstract GetAvatarStoreRequest GetAvatarStore(string uuid);
    public abstract PurchaseAvatarPackRequest PurchaseAvatarPack(string uuid, int packId);
    
}
