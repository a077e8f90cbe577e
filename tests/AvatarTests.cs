using System;
using System.IO;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The avatar closet, item purchases and the avatar's look, with each game's services, the closet as
/// the song management scene holds it and the game server stand-in.
/// </summary>
public class AvatarTests : SceneKit
{
	private static PreloadedAvatarItemPack Preloaded(int id, AvatarItemType type)
	{
		GameObject go = new GameObject("item " + id);
		AvatarItem item = go.AddComponent<AvatarItem>();
		item.Id = id;
		item.itemType = type;
		item.maleUsable = item.femaleUsable = true;
		PreloadedAvatarItemPack pack = go.AddComponent<PreloadedAvatarItemPack>();
		pack.itemPrefab = item;
		return pack;
	}

	/// <summary>
	/// Starts the game afresh on the data folder: its loader's services, then the closet with its
	/// registration and the preloaded male and female top and bottom, as the song management scene
	/// holds it.
	/// </summary>
	private static AvatarClosetModel Start<TLoader, TCloset>() where TLoader : ServiceLoader where TCloset : MonoBehaviour, AvatarClosetModel
	{
		PlayerLoop.Reset();
		StartServices<TLoader>(false);
		GameObject go = new GameObject("closet");
		go.active = false;
		TCloset closet = go.AddComponent<TCloset>();
		typeof(TCloset).GetField("preloadedItemPacks").SetValue(closet, new[] {
			Preloaded(201, AvatarItemType.Top), Preloaded(301, AvatarItemType.Bottom), Preloaded(211, AvatarItemType.Top), Preloaded(306, AvatarItemType.Bottom) });
		go.AddComponent<AvatarClosetServiceRegistration>();
		go.active = true;
		return Service<AvatarClosetModel>();
	}

	private static T Part<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<T>();
	}

	private static AvatarBody Body(AvatarBodyType type)
	{
		AvatarBody body = Part<AvatarBody>(type + " body");
		body.bodyType = type;
		body.gameObject.AddComponent<AnimationController>();
		body.renderer.materials = new[] { new Material(), new Material(), new Material(), new Material() };
		Transform bone = body.transform;
		foreach (string name in "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head".Split('/'))
		{
			Transform child = new GameObject(name).transform;
			child.parent = bone;
			bone = child;
		}
		return body;
	}

	/// <summary>
	/// Starts the game afresh and shows the avatar as the song management scene holds it: the model
	/// with its body, head and hair prefabs, which loads the closet on waking, and under it the view
	/// and the presenter that apply the saved look once the closet has loaded.
	/// </summary>
	private static AvatarModel ShownAvatar<TLoader, TCloset>() where TLoader : ServiceLoader where TCloset : MonoBehaviour, AvatarClosetModel
	{
		Start<TLoader, TCloset>();
		GameObject go = new GameObject("avatar");
		go.active = false;
		AvatarModel model = go.AddComponent<AvatarModel>();
		model.m_initOnAwake = true;
		model.bodyPrefabs = new[] { Body(AvatarBodyType.Male), Body(AvatarBodyType.Female) };
		model.headPrefabs = Enum.GetValues<AvatarHeadType>().Select(t => { AvatarHead h = Part<AvatarHead>(t.ToString()); h.headType = t; return h; }).ToArray();
		model.hairPrefabs = Enum.GetValues<AvatarHairType>().Skip(1).Select(t => { AvatarHair h = Part<AvatarHair>(t.ToString()); h.hairType = t; return h; }).ToArray();
		GameObject shown = new GameObject("shown avatar");
		shown.active = false;
		shown.transform.parent = go.transform;
		MainMenuAvatarPresenter presenter = shown.AddComponent<MainMenuAvatarPresenter>();
		model.avatarPresenter = presenter;
		presenter.avatarView = shown.AddComponent<AvatarView>();
		go.SetActiveRecursively(true);
		RunUntil(() => model.Body != null);
		return model;
	}

	private static AvatarClosetModel Loaded(AvatarClosetModel closet)
	{
		closet.Load();
		RunUntil(() => closet.IsLoaded);
		Assert.True(closet.IsLoaded);
		return closet;
	}

	/// <summary>
	/// Buys the item through the closet and returns the notification the purchase ends with.
	/// </summary>
	private static (ItemPurchaseNotifications, object)? Purchase(AvatarClosetModel closet, ClosetItem item)
	{
		return Outcome(() => ((MonoBehaviour)closet).StartCoroutine(closet.PurchaseItem(item)),
			ItemPurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, ItemPurchaseNotifications.PURCHASE_VERIFICATION_FAILURE);
	}

	[Fact]
	public void DLClosetLoadsTheServerPacksAndBuysOnlyWhatTheBalanceCovers()
	{
		AvatarClosetModel closet = Loaded(Start<DLServiceLoader, DLAvatarClosetModel>());
		Assert.Equal(new[] { 201, 301, 211, 306, 1, 2 }, closet.ItemPacks.Keys);
		IAvatarItemPack caps = closet.ItemPacks[1];
		IAvatarItemPack jackets = closet.ItemPacks[2];
		Assert.Equal("Street Caps", caps.Name);
		Assert.Equal(AvatarItemType.Headwear, caps.ItemType);
		Assert.Equal(ItemPurchaseCurrency.SilverStars, caps.CurrencyType);
		Assert.Equal(ItemPurchaseCurrency.GoldNotes, jackets.CurrencyType);
		Assert.False(jackets.Loaded);

		// A damaged cached thumbnail or bundle is deleted and downloaded again.
		string thumbnail = Path.Combine(m_dataPath, "items", "2.png");
		Directory.CreateDirectory(Path.GetDirectoryName(thumbnail));
		File.WriteAllText(thumbnail, "damaged");
		File.WriteAllText(Path.Combine(m_dataPath, "items", "2.unity3d"), "damaged");
		closet.LoadPacksByType(AvatarItemType.Top);
		RunUntil(() => jackets.Loaded);
		Assert.Equal(1, jackets.Thumbnail.width);
		Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(thumbnail), 1, 3));
		// The pack's item comes from its bundle, which is cached.
		Assert.Equal(AvatarItemType.Top, jackets.Item.itemType);
		Assert.StartsWith("{", File.ReadAllText(Path.Combine(m_dataPath, "items", "2.unity3d")));
		Assert.False(caps.Loaded);

		GoldNotes(60);
		MyGoldNotesModel goldNotes = Service<MyGoldNotesModel>();
		goldNotes.Load();
		RunUntil(() => goldNotes.IsLoaded);
		ClosetItem jacketItem = new ClosetItem(jackets);
		ClosetItem capItem = new ClosetItem(caps);
		Assert.True(jacketItem.IsAffordable);
		Assert.False(capItem.IsAffordable);

		Assert.Equal((ItemPurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, (object)2), Purchase(closet, jacketItem));
		Assert.True(jackets.Owned);
		Assert.Equal(20, goldNotes.Qty);
		Assert.Equal((ItemPurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, (object)1), Purchase(closet, capItem));
		Assert.False(caps.Owned);
	}

	[Fact]
	public void LL2ClosetStartsWithoutTheServerFromTheSavedItemListAndCachedThumbnails()
	{
		AvatarClosetModel closet = Start<LL2ServiceLoader, LL2AvatarClosetModel>();
		PlayerPrefs.SetString(AvatarModel.AvatarConfigPlayerPrefsKey, "{\"ItemIds\":[1]}");
		Loaded(closet);
		Assert.True(closet.ItemPacks[1].Loaded);

		m_server.Dispose();
		closet = Loaded(Start<LL2ServiceLoader, LL2AvatarClosetModel>());
		Assert.Equal(new[] { 201, 301, 211, 306, 1, 2 }, closet.ItemPacks.Keys);
		IAvatarItemPack caps = closet.ItemPacks[1];
		Assert.Equal(new object[] { "Street Caps", 50, AvatarItemType.Headwear, true, true, ItemPurchaseCurrency.SilverStars },
			new object[] { caps.Name, caps.Price, caps.ItemType, caps.Male, caps.Female, caps.CurrencyType });
		Assert.True(caps.Loaded);
		Assert.Equal(1, caps.Thumbnail.width);
		Assert.False(closet.ItemPacks[2].Loaded);
	}

	[Fact]
	public void AvatarLookIsSavedAndAppliedAgainAfterARestart()
	{
		AvatarModel avatar = ShownAvatar<LL2ServiceLoader, LL2AvatarClosetModel>();
		Assert.Equal(AvatarBodyType.Male, avatar.Body.bodyType);
		Assert.Equal(AvatarModel.defaultItemsMale, avatar.Config.ItemIds);
		avatar.SetBodyType(AvatarBodyType.Female);
		avatar.SetHairType(AvatarHairType.FemaleMedium);
		avatar.SetHairColor(AvatarHairColor.Black);
		avatar.Config.SkinTone = AvatarSkinTone.Lighter;
		avatar.ApplyConfig(true);
		avatar.SaveConfiguration();

		avatar = ShownAvatar<LL2ServiceLoader, LL2AvatarClosetModel>();
		AvatarConfig config = avatar.Config;
		AvatarBody body = avatar.Body;
		Assert.Equal((AvatarBodyType.Female, AvatarHeadType.FemaleC, AvatarHairType.FemaleMedium, AvatarHairColor.Black, AvatarSkinTone.Lighter),
			(config.BodyType, config.HeadType, config.HairType, config.HairColor, config.SkinTone));
		Assert.Equal(new[] { 600, 500, 211, 306 }, config.ItemIds);
		Assert.Equal((AvatarBodyType.Female, AvatarHeadType.FemaleC, AvatarHairType.FemaleMedium, AvatarHairColor.Black, AvatarSkinTone.Lighter),
			(body.bodyType, body.Head.headType, body.Hair.hairType, body.Hair.HairColor, body.SkinTone));
	}

	/// <summary>
	/// What a store cell's buy button does: selects the item and asks for the purchase.
	/// </summary>
	private static void Buy(AvatarClosetModel closet, int id)
	{
		closet.SelectedItem = new ClosetItem(closet.ItemPacks[id]);
		NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, closet.SelectedItem);
	}

	/// <summary>
	/// The item purchase dialogs: confirmation, balance, complete and failed.
	/// </summary>
	private static PurchaseItemDialogSequencePresenter ItemPurchases()
	{
		PurchaseItemDialogSequencePresenter sequence = new GameObject("sequence").AddComponent<PurchaseItemDialogSequencePresenter>();
		sequence.m_confirmationAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		sequence.m_balanceAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		sequence.m_purchaseCompleteAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		sequence.m_purchaseFailedAlertPresenter = Popup<TWSErrorAlertPopupPresenter, MBModalAlertPopupView>();
		return sequence;
	}

	[Fact]
	public void PurchaseDialogChecksTheBalanceBuysThroughTheClosetAndAlertsTheResult()
	{
		AvatarClosetModel closet = Loaded(Start<LL2ServiceLoader, LL2AvatarClosetModel>());
		GoldNotes(60);
		MyGoldNotesModel goldNotes = Service<MyGoldNotesModel>();
		goldNotes.Load();
		RunUntil(() => goldNotes.IsLoaded);
		PurchaseItemDialogSequencePresenter sequence = ItemPurchases();
		TWSErrorAlertPopupPresenter confirmation = sequence.m_confirmationAlertPresenter, balance = sequence.m_balanceAlertPresenter;
		TWSErrorAlertPopupPresenter complete = sequence.m_purchaseCompleteAlertPresenter, failed = sequence.m_purchaseFailedAlertPresenter;
		sequence.Reset();
		sequence.Bind();
		sequence.Go();
		Buy(closet, 1);
		Assert.True(confirmation.IsOpen);
		Assert.Equal("Do you want to get Street Caps for 50 Silver Stars?", confirmation.View.MessageLabel.Text);
		Tap(confirmation.View.ConfirmButton);
		Assert.False(confirmation.IsOpen);
		Assert.True(balance.IsOpen);
		Assert.Equal("You need 50 Silver Stars to get Street Caps.", balance.View.MessageLabel.Text);

		Buy(closet, 2);
		Tap(confirmation.View.ConfirmButton);
		RunUntil(() => complete.IsOpen);
		Assert.Equal("Stage Jackets is yours!", complete.View.MessageLabel.Text);
		Assert.True(closet.ItemPacks[2].Owned);
		Assert.Equal(20, goldNotes.Qty);

		// The balance shown here may be out of date; the server decides.
		Service<MySilverStarsModel>().UpdateQty(50, false);
		Buy(closet, 1);
		Tap(confirmation.View.ConfirmButton);
		RunUntil(() => failed.IsOpen);
		Assert.Equal("The purchase of Street Caps failed.", failed.View.MessageLabel.Text);
		Assert.False(closet.ItemPacks[1].Owned);
		sequence.Unbind();
	}

	/// <summary>
	/// DL's clothes store in its song management scene, opening on the Top tab: the screen with its
	/// model, player info bar, purchase dialogs and item list, whose rows hold three item cells. The
	/// static item type filter is as the game starts with it.
	/// </summary>
	private static DLItemStorePresenter DLItemStore()
	{
		ItemStoreModel.FilterByItemType = default;
		SongMgmtScene<DLMainAppPresenter>();
		DLItemStorePresenter store = Screen<ItemStoreView, DLItemStorePresenter>(ScreenMenuManager.PANEL_ITEM_STORE);
		store.gameObject.AddComponent<ItemStoreModel>();
		store.m_defaultItemType = AvatarItemType.Top;
		store.m_playerInfoPresenter = Part<DLPlayerInfoPresenter, PlayerInfoView>();
		store.m_purchaseItemDialogSequencePresenter = ItemPurchases();
		StoreItemsCellView row = Cells<StoreItemsListPresenter, StoreItemsCellPresenter>(store.View.m_itemsList).GetComponent<StoreItemsCellView>();
		row.m_itemSubCells = Views<StoreItemSubCellPlacement>(3, row.transform);
		foreach (StoreItemSubCellPlacement cell in row.m_itemSubCells)
		{
			cell.m_prefab.gameObject.AddComponent<StoreItemSubCellPresenter>();
		}
		AwayTo(OptionsScreen.PLACE);
		return store;
	}

	/// <summary>
	/// The ids of the items the store's list shows.
	/// </summary>
	private static int[] Listed(DLItemStorePresenter store)
	{
		return store.View.ItemsList.ScrollList.GetComponentsInChildren<StoreItemSubCellPresenter>().Where(c => c.Model != null).Select(c => c.Model.ItemId).ToArray();
	}

	[Fact]
	public void DLItemStoreListsATabsServerPacksAndBuysOneToWear()
	{
		AvatarModel avatar = ShownAvatar<DLServiceLoader, DLAvatarClosetModel>();
		GoldNotes(60);
		DLItemStorePresenter store = DLItemStore();

		Go(ItemStoreScreen.PLACE);
		RunUntil(() => Listed(store).Contains(2));
		Assert.Equal(new[] { -1, 201, 211, 2 }, Listed(store));
		Tap(store.View.HeadwearTabButton);
		RunUntil(() => Listed(store).Contains(1));
		Assert.Equal(new[] { -1, 1 }, Listed(store));

		Tap(store.View.TopTabButton);
		PlayerLoop.Step();
		StoreItemSubCellView jackets = store.View.ItemsList.ScrollList.GetComponentsInChildren<StoreItemSubCellPresenter>().First(c => c.Model?.ItemId == 2).View;
		jackets.SelectToggle.Value = true; // tried on as a tap turns it on; the tap's input goes on to the scene's row
		Assert.Contains(2, avatar.Config.ItemIds);
		Tap(jackets.BuyButton);
		PurchaseItemDialogSequencePresenter purchase = store.m_purchaseItemDialogSequencePresenter;
		Tap(purchase.m_confirmationAlertPresenter.View.ConfirmButton);
		RunUntil(() => purchase.m_purchaseCompleteAlertPresenter.IsOpen);
		Assert.Equal("Stage Jackets is yours!", purchase.m_purchaseCompleteAlertPresenter.View.MessageLabel.Text);
		Assert.Equal("20", store.m_playerInfoPresenter.View.m_goldNotesLabel.Text);

		Go(OptionsScreen.PLACE);
		Assert.Contains(2, AvatarModel.GetSavedConfig(PlayerPrefs.GetString(AvatarModel.AvatarConfigPlayerPrefsKey)).ItemIds);
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void DLItemStoreListsItsDefaultTabAgainOnASecondVisit()
	{
		ShownAvatar<DLServiceLoader, DLAvatarClosetModel>();
		DLItemStorePresenter store = DLItemStore();
		Go(ItemStoreScreen.PLACE);
		RunUntil(() => Listed(store).Contains(2));
		Go(OptionsScreen.PLACE);

		Go(ItemStoreScreen.PLACE);
		PlayerLoop.Step();
		Assert.Equal(new[] { -1, 201, 211, 2 }, Listed(store));

		// A store opening on the type the static filter already holds, as the game's first visit to
		// one opening on Headwear, lists that type too.
		Go(OptionsScreen.PLACE);
		store.m_defaultItemType = ItemStoreModel.FilterByItemType = AvatarItemType.Headwear;
		Go(ItemStoreScreen.PLACE);
		RunUntil(() => Listed(store).Contains(1));
		Assert.Equal(new[] { -1, 1 }, Listed(store));
		Assert.Empty(PlayerLoop.Errors);
	}

	private static T Toggle<T>() where T : DLAvatarCustomizationToggleOptionsPresenter
	{
		DLAvatarCustomizationToggleOptionsView view = View<DLAvatarCustomizationToggleOptionsView>();
		view.m_toggleButton.m_prefab.States = new string[3];
		return view.gameObject.AddComponent<T>();
	}

	/// <summary>
	/// The DL dressing room as its scene holds it: its panel in the screen menu with the screen's view
	/// and presenter, and a toggle with its button and label for each option.
	/// </summary>
	private static DLAvatarCustomizationPresenter DressingRoom()
	{
		new GameObject("registry").AddComponent<MBPlacePresenterRegistry>();
		new GameObject("menu").AddComponent<ScreenMenuManager>();
		DLAvatarCustomizationPresenter presenter = Screen<DLAvatarCustomizationView, DLAvatarCustomizationPresenter>(187656);
		presenter.m_bodyOptionsPresenter = Toggle<DLAvatarCustomizationBodyOptionsPresenter>();
		presenter.m_headOptionsPresenter = Toggle<DLAvatarCustomizationHeadOptionsPresenter>();
		presenter.m_hairOptionsPresenter = Toggle<DLAvatarCustomizationHairTypeOptionsPresenter>();
		presenter.m_hairColorOptionsPresenter = Toggle<DLAvatarCustomizationHairColorOptionsPresenter>();
		presenter.m_skinToneOptionsPresenter = Toggle<DLAvatarCustomizationSkinToneOptionsPresenter>();
		return presenter;
	}

	[Fact]
	public void DressingRoomToggleChangesTheAvatarWhichIsSavedOnLeaving()
	{
		AvatarModel avatar = ShownAvatar<DLServiceLoader, DLAvatarClosetModel>();
		DLAvatarCustomizationPresenter screen = DressingRoom();
		screen.Reset();
		screen.Bind();
		screen.Go();
		UIStateToggleBtn gender = screen.m_bodyOptionsPresenter.View.ToggleButton;
		Assert.Equal(new[] { "Male", "Female" }, gender.States.Take(2));
		Assert.Equal(0, gender.StateNum);

		Tap(gender);
		Assert.Equal(AvatarBodyType.Female, avatar.Config.BodyType);
		Frames(2);
		Assert.Equal(AvatarBodyType.Female, avatar.Body.bodyType);
		Assert.Equal(AvatarHeadType.FemaleC, avatar.Body.Head.headType);
		Assert.Equal(2, screen.m_headOptionsPresenter.View.ToggleButton.StateNum);
		Assert.False(PlayerPrefs.HasKey(AvatarModel.AvatarConfigPlayerPrefsKey));

		screen.Unbind();
		Assert.Equal(AvatarBodyType.Female, AvatarModel.GetSavedConfig(PlayerPrefs.GetString(AvatarModel.AvatarConfigPlayerPrefsKey)).BodyType);
		Assert.Empty(PlayerLoop.Errors);
	}
}
