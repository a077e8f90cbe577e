/*
 * Co-loadable store model holding the pack list, billing-supported and purchase-in-progress flags,
 * and verification of purchase state-change messages.
 */
using System.Collections.Generic;

public interface GoldNoteStoreModel : CoLoadableModel
{
    bool IsBillingSupported { get; set; }
    bool IsPurchaseInProgress { get; set; }
    List<GoldNotePackModel> GoldNotePacks { get; }
    void VerifyAndProcessPurchaseStateChanges( PurchaseStateChangeMsg msg );
}
