/*
 * Builds each store call with a request builder that names the server endpoint and its parameters.
 * Execute yields request content, which is wrapped in the matching typed request for parsing.
 * Running the typed request's Execute coroutine is left to the caller, as TWStoreModel does for
 * purchases.
 */
using UnityEngine;

public class TWStoreService : StoreService
{
  public static string GET_PAID_STORE_XML = "getPaidStoreXML";
  public static string GET_FREE_STORE_XML = "getFreeStoreXML";
  public static string PURCHASE_PACK      = "purchasePackXML";
  public static string CLEAR_OWNERSHIP    = "clearOwnershipXML";
  
  public TWStoreService()
  {
  }
    
  public override LoadPaidStoreRequest LoadPaidStore(string uuid)
  {
    var req = 
      new TWRequestBuilder(GET_PAID_STORE_XML)
        .AddParam(TWParam.UUID, uuid);
        
    return new LoadPaidStoreRequest(req.Execute());
  }
  
  public override LoadFreeStoreRequest LoadFreeStore(string uuid)
  {
    var req = 
      new TWRequestBuilder(GET_FREE_STORE_XML)
        .AddParam(TWParam.UUID, uuid);
        
    return new LoadFreeStoreRequest(req.Execute());
  }
  
  public override PurchaseRequest PurchasePack(string uuid, string packId)
  {
    var req = 
      new TWRequestBuilder(PURCHASE_PACK)
        .AddParam(TWParam.UUID, uuid)
        .AddParam(TWParam.PACK_ID, packId);
        
    return new PurchaseRequest(req.Execute());
  }
  
  public override PurchaseRequest PurchaseSong(string uuid, string songId)
  {
    var req = 
      new TWRequestBuilder(PURCHASE_PACK)
        .AddParam(TWParam.UUID, uuid)
        .AddParam(TWParam.SONG_ID, songId);
        
    return new PurchaseRequest(req.Execute());
  }

  public override ServiceRequestContent ClearOwnership(string uuid)
  {
    var req = 
      new TWRequestBuilder(CLEAR_OWNERSHIP)
        .AddParam(TWParam.UUID, uuid);
        
    // Returned unwrapped, so no response parsing or error recording happens for this call unless
    // the caller does it.
    return req.Execute();
  }
}
