/*
 * Runs the gold note store screen and its purchase flow through notification bus messages. A
 * cell's purchase request opens the confirmation alert when billing is supported or the free-notes
 * flag is set, and otherwise opens the failure alert. On confirmation, the flag either credits the
 * pack quantity directly or lets a coroutine ask the purchase service to buy the pack. Failed
 * purchase responses open the failure alert. Bind registers the three listeners and binds the pack
 * list; Unbind undoes both and closes the two alerts.
 */
using UnityEngine;

public class GoldNoteStorePresenter : SongMgmtScreenPresenter<GoldNoteStoreModel, GoldNoteStoreView>
{
    private static string LS_HEADER = "LLBCScreenTitle";

    public GoldNoteStorePackListPresenter m_packListPresenter;

    public GoldNotePurchaseFailedAlertPresenter m_purchaseFailedAlertPresenter;
    public GoldNotePurchaseConfirmationAlertPresenter m_purchaseConfirmationAlertPresenter;

    /// <summary>
    /// When true, the confirmation opens even without billing support, and confirming adds the pack
    /// quantity to MyGoldNotesModel without calling the purchase service.
    /// </summary>
    public bool m_freeGoldNotesMustBeFalseInLive;

    public override Place Place
    {
        get { return GoldNoteStoreScreen.PLACE; }
    }

    public override GoldNoteStoreModel Model
    {
        get { return ServiceLocator.Get.GetService<GoldNoteStoreModel>(); }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_GOLD_NOTE_STORE; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
    }

    protected override void ScreenGoLoaded()
    {
        // The pack list is populated only after the screen has loaded, not during setup.
        m_packListPresenter.Go();
    }

    protected override void ScreenBind()
    {
        NotificationBus.Get.RegisterListener(LLNotifications.GOLD_NOTE_REQUEST_PURCHASE_RESPONSE,
            OnGoldNoteRequestPurchaseResponse);

        NotificationBus.Get.RegisterListener(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_REQUESTED,
            OnGoldNotePurchaseRequest);

        NotificationBus.Get.RegisterListener(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED,
            OnGoldNotePurchaseConfirmation);

        m_packListPresenter.Bind();
    }

    protected override void ScreenUnbind()
    {
        NotificationBus.Get.RemoveListener(LLNotifications.GOLD_NOTE_REQUEST_PURCHASE_RESPONSE,
            OnGoldNoteRequestPurchaseResponse);

        NotificationBus.Get.RemoveListener(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_REQUESTED,
            OnGoldNotePurchaseRequest);

        NotificationBus.Get.RemoveListener(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED,
            OnGoldNotePurchaseConfirmation);

        // Both alerts are closed on unbind, together with removing the listeners that could open
        // them.
        m_purchaseFailedAlertPresenter.Close();
        m_purchaseConfirmationAlertPresenter.Close();

        m_packListPresenter.Unbind();
    }

    public override void Reset()
    {
        // Base reset runs first, then the pack list's own reset.
        base.Reset();
        m_packListPresenter.Reset();
    }

    private void OnGoldNoteRequestPurchaseResponse(Notification n)
    {
        GoldNoteRequestPurchaseResponseModel responseModel =
            n.Body as GoldNoteRequestPurchaseResponseModel;

        // Successful responses get no UI here; only failures open the alert.
        if (!responseModel.IsSuccess)
        {
            m_purchaseFailedAlertPresenter.Open(responseModel);
        }
    }

    private void OnGoldNotePurchaseRequest(Notification n)
    {
        // If we don't have billing then we can't buy
        if (Model.IsBillingSupported || m_freeGoldNotesMustBeFalseInLive)
        {
            Debug.Log("[" + Time.time + "] " + this.GetType() + "::OnGoldNotePurchaseRequest() Billing supported.  Launching confirm.");
            // The body is the pack model that the cell presenter dispatched with its request.
            GoldNotePackModel model = n.Body as GoldNotePackModel;
            m_purchaseConfirmationAlertPresenter.Open(model);
        }
        else
        {
            Debug.Log("[" + Time.time + "] " + this.GetType() + "::OnGoldNotePurchaseRequest() Billing is not supported.  Showing fail.");
            // The failed alert maps RESULT_BILLING_UNAVAILABLE to its no-market title and message.
            m_purchaseFailedAlertPresenter.Open(
                    new GoldNoteRequestPurchaseResponseModel(RequestPurchaseResponseCode.RESULT_BILLING_UNAVAILABLE));
        }

    }

    private void OnGoldNotePurchaseConfirmation(Notification n)
    {
        // The confirmation alert is closed first in both branches.
        m_purchaseConfirmationAlertPresenter.Close();
        GoldNotePackModel notePackModel = n.Body as GoldNotePackModel;

        if (m_freeGoldNotesMustBeFalseInLive)
        {
            Debug.Log("[" + Time.time + "] " + this.GetType() + "::OnGoldNotePurchaseConfirmation() Free Notes for DEV enabled and used.");
            ServiceLocator.Get.GetService<MyGoldNotesModel>().AddQty(notePackModel.GoldNoteQty);
        }
        else
        {
            // Run as a coroutine so the purchase call happens a few frames after the alert closes.
            StartCoroutine(LaunchMarket(notePackModel));
        }
    }

    private System.Collections.IEnumerator LaunchMarket(GoldNotePackModel pack)
    {
        // Three end-of-frame waits: the purchase service is reached only after three more frames
        // have rendered.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }

        PurchaseService ps = ServiceLocator.Get.GetService<PurchaseService>();
        string packItemId = pack.PackItemId;
        // The purchase is made for the account UUID held by AccountModel.
        string uuid = ServiceLocator.Get.GetService<AccountModel>().UUID;
        Debug.Log("[" + Time.time + "] " + this.GetType() + "::LaunchMarket() Launched PurcahseItem() plugin - UUID: " + uuid + ", packItemID: " + packItemId);

        // Only product IDs the purchase service reports as supported are bought. Others open the
        // failure alert with RESULT_ITEM_UNAVAILABLE, which shows the no-market text.
        if (ps.ProductSupported(packItemId))
        {
            ps.PurchaseItem(uuid, packItemId);
        }
        else
        {
            Debug.Log("[" + Time.time + "] " + this.GetType() + "::LaunchMarket() - Product was not setup on iTunes - " + packItemId);

            GoldNoteRequestPurchaseResponseModel model = new GoldNoteRequestPurchaseResponseModel(RequestPurchaseResponseCode.RESULT_ITEM_UNAVAILABLE);
            m_purchaseFailedAlertPresenter.Open(model);
        }
    }
}
