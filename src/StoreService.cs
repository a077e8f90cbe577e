/*
 * Abstract MonoBehaviour that creates store requests for a user id. Callers run the returned
 * requests themselves, and ClearOwnership returns raw request content.
 */
using UnityEngine;

public abstract class StoreService : MonoBehaviour
{
  public abstract LoadPaidStoreRequest LoadPaidStore(string uuid);
  public abstract LoadFreeStoreRequest LoadFreeStore(string uuid);
  public abstract PurchaseRequest PurchasePack(string uuid, string packId);
  public abstract PurchaseRequest PurchaseSong(string uuid, string songId);
  public abstract ServiceRequestContent ClearOwnership(string uuid);
}
