/*
 * Runs the gold note store screen. Setup titles and starts the player info bar, and once the
 * screen is loaded it starts the pack list and sets navigation flags. Purchases move through bus
 * notifications. A request opens a confirmation or failure alert. A confirmation either grants
 * notes directly or shows a loading circle and starts a market purchase. A purchase response hides
 * the circle and shows a failure alert if it failed.
 */
using System.Collections;
using UnityEngine;

public class LL2GoldNoteStorePresenter : SongMgmtScreenPresenter<GoldNoteStoreModel,LL2GoldNoteStoreView>
{
	private static string LS_TITLE = "LLBCScreenTitle";		//Bootcamp screen title
	
	public GoldNoteStorePackListPresenter m_packListPresenter;
	public GoldNotePurchaseFailedAlertPresenter m_purchaseFailedAlertPresenter;
	public GoldNotePurchaseConfirmationAlertPresenter m_purchaseConfirmationAlertPresenter;
	public LL2PlayerInfoPresenter m_playerInfoBar;
	
	/// <summary>
	/// When true, purchase requests skip the billing check and a confirmation adds the pack's note
	/// quantity without any market purchase.
	/// </summary>
	public bool m_freeGoldNotesMustBeFalseInLive;
	
	public override Place Place
	{
		get
		{
			return GoldNoteStoreScreen.PLACE;
		}
	}
	
	public override GoldNoteStoreModel Model
	{
		get
		{
			return ServiceLocator.Get.GetService<GoldNoteStoreModel>();
		}
	}
	
	protected override int ScreenPanelIndex
	{
		get
		{
			return ScreenMenuManager.PANEL_GOLD_NOTE_STORE;
		}
	}
	
	protected override bool DisplaysLogo
	{
		get
		{
			return false;
		}
	}
	
	protected override void ScreenGoSetup()
	{
		LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
		playerInfoModel.ScreenTitle = LStr.Get(LS_TITLE);
		m_playerInfoBar.GoWith(playerInfoModel);
		m_playerInfoBar.ReportInternetDrops = true;
	}
	
	protected override void ScreenGoLoaded()
	{
		m_packListPresenter.Go();
		
		MyGoldNotesModel model = ServiceLocator.Get.GetService<MyGoldNotesModel>();
		
		// While in the store, earning free notes stays navigable and the buy navigation is
		// disabled.
		model.NavEnabledEarnFree = true;
		model.NavEnabledBuy = false;
	}
	
	protected override void ScreenBind()
	{
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.GOLD_NOTE_REQUEST_PURCHASE_RESPONSE, this.OnGoldNoteRequestPurchaseResponse);
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_REQUESTED, this.OnGoldNotePurchaseRequest);
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED, this.OnGoldNotePurchaseConfirmation);

		m_packListPresenter.Bind();
	}
	
	protected override void ScreenUnbind()
	{
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.GOLD_NOTE_REQUEST_PURCHASE_RESPONSE, this.OnGoldNoteRequestPurchaseResponse);
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_REQUESTED, this.OnGoldNotePurchaseRequest);
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED, this.OnGoldNotePurchaseConfirmation);
		
		// Both alerts are closed so neither stays open after leaving the screen.
		m_purchaseFailedAlertPresenter.Close();
		m_purchaseConfirmationAlertPresenter.Close();
		m_packListPresenter.Unbind();
		m_playerInfoBar.Unbind();
	}
	
	public override void Reset()
	{
		base.Reset();
		m_packListPresenter.Reset();
	}
	
	private void OnGoldNoteRequestPurchaseResponse(Notification n)
	{
		// Ends the loading circle that a confirmed purchase turned on.
		DisplayLoadingCircle(false);
		
		GoldNoteRequestPurchaseResponseModel responseModel = n.Body as GoldNoteRequestPurchaseResponseModel;
		
		// A successful response opens nothing here.
		if(!responseModel.IsSuccess)
		{
			m_purchaseFailedAlertPresenter.Open(responseModel);
		}
	}
	
	private void OnGoldNotePurchaseRequest(Notification n)
	{
		// With the free-notes flag set, the confirmation opens even when billing is unsupported.
		if(Model.IsBillingSupported || m_freeGoldNotesMustBeFalseInLive)
		{
			Debug.Log("[" + Time.time + "] " + GetType() + "::OnGoldNotePurchaseRequest() Billing supported.  Launching confirm.");
			GoldNotePackModel packModel = n.Body as GoldNotePackModel;
			m_purchaseConfirmationAlertPresenter.Open(packModel);
		}
		else
		{
			Debug.Log("[" + Time.time + "] " + GetType() + "::OnGoldNotePurchaseRequest() Billing is not supported.  Showing fail.");
			// A response is built locally with the billing-unavailable code so the usual failure
			// alert can show it.
			m_purchaseFailedAlertPresenter.Open(new GoldNoteRequestPurchaseResponseModel(RequestPurchaseResponseCode.RESULT_BILLING_UNAVAILABLE));	
		}
	}
	
	private void OnGoldNotePurchaseConfirmation(Notification n)
	{
		m_purchaseConfirmationAlertPresenter.Close();
		GoldNotePackModel packModel = n.Body as GoldNotePackModel;
		
		if(m_freeGoldNotesMustBeFalseInLive)
		{
			Debug.Log("[" + Time.time + "] " + GetType() + "::OnGoldNotePurchaseConfirmation() Free Notes for DEV enabled and used.");
			ServiceLocator.Get.GetService<MyGoldNotesModel>().AddQty(packModel.GoldNoteQty);
		}
		else
		{
			DisplayLoadingCircle(true);
			StartCoroutine(LaunchMarket(packModel));
		}
	}

	private IEnumerator LaunchMarket(GoldNotePackModel pack)
	{
		//Need to wait for our popup graphics to be removed before we let the android show the fragment
		for(int i = 0; i < 3; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		
		PurchaseService service = ServiceLocator.Get.GetService<PurchaseService>();
		string productId = pack.PackItemId;
		string uuid = ServiceLocator.Get.GetService<AccountModel>().UUID;
		Debug.Log("[" + Time.time + "] " + GetType() + "::LaunchMarket() Launched PurcahseItem() plugin - UUID: " + uuid + ", packItemID: " + productId);
		
		// For a supported product the loading circle stays on after PurchaseItem, and the purchase
		// response handler is what turns it off. Otherwise the circle is hidden at once and an
		// item-unavailable failure is shown.
		if(service.ProductSupported(productId))
		{
			service.PurchaseItem(uuid, productId);
		}
		else
		{
			DisplayLoadingCircle(false);
			Debug.Log("[" + Time.time + "] " + GetType() + "::LaunchMarket() - Product was not setup on iTunes - " + productId);
			GoldNoteRequestPurchaseResponseModel failResponse = new GoldNoteRequestPurchaseResponseModel(RequestPurchaseResponseCode.RESULT_ITEM_UNAVAILABLE);
			m_purchaseFailedAlertPresenter.Open(failResponse);
		}
	}
}
