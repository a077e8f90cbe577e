/*
 * Checks which object answers each service type after a loader or a scene registration has run.
 * Each test resets the player loop, builds a GameObject with the needed components, then asks
 * ServiceLocator.Get by type.
 */
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void Ll2LoaderRegistersAppAndGameServices()
	{
		PlayerLoop.Reset();
		GameObject startup = new GameObject("startup");
		LL2MainAppPresenter presenter = startup.AddComponent<LL2MainAppPresenter>();
		startup.AddComponent<LL2MainAppPresenterServiceRegistration>();
		startup.AddComponent<LL2ServiceLoader>().LoadServices(false);
		ServiceLocator locator = ServiceLocator.Get;

		// Under LL2 the store model is a component found with GetComponent, and the StoreModel
		// service is that same instance. The DL test checks the opposite: no such component, but
		// still a TWStoreModel service.
		TWStoreModel store = locator.GetComponent<TWStoreModel>();
		Assert.NotNull(store);
		Assert.Same(store, locator.GetService<StoreModel>());
		// The presenter added to the startup object answers as AppController, through the
		// registration component placed beside it.
		Assert.Same(presenter, locator.GetService<AppController>());
		Assert.IsType<LL2XmlSongGamePlayModel>(locator.GetService<GamePlayModel>());
		// One game-play object answers both the shared type and the flavor-specific type.
		Assert.Same(locator.GetService<GamePlayModel>(), locator.GetService<LL2GamePlayModel>());
		Assert.IsType<LL2SongResultsModel>(locator.GetService<SongResultsModel>());
		Assert.IsType<StubPurchaseService>(locator.GetService<PurchaseService>());
		Assert.IsType<DeviceProductInfoServiceRegistration>(locator.GetService<ProductInfoService>());
		// The cast throws if a different localization service was registered, which fails the test
		// before the path list is compared.
		Assert.Equal(new[] { "LL2/Localization/Strings" },
			((StringFilesLocalizationService)locator.GetService<LocalizationService>()).StringFileResourcePaths);
	}

	[Fact]
	public void DlLoaderRegistersAppAndGameServices()
	{
		PlayerLoop.Reset();
		new GameObject("startup").AddComponent<DLServiceLoader>().LoadServices(true);
		ServiceLocator locator = ServiceLocator.Get;

		Assert.Null(locator.GetComponent<TWStoreModel>());
		Assert.IsType<TWStoreModel>(locator.GetService<StoreModel>());
		Assert.IsType<DLAppGamePlayModelImpl>(locator.GetService<GamePlayModel>());
		Assert.Same(locator.GetService<GamePlayModel>(), locator.GetService<DLAppGamePlayModel>());
		Assert.IsType<LLSongResultsModel>(locator.GetService<SongResultsModel>());
		Assert.IsType<NoActionAdManager>(locator.GetService<AdManager>());
		Assert.IsType<DeviceProductInfoServiceRegistration>(locator.GetService<ProductInfoService>());
	}

	/// <summary>
	/// The registration is added before the model it answers with, so the lookup has to find a
	/// component added to the object after the registration.
	/// </summary>
	[Fact]
	public void SceneRegistrationAnswersWithTheComponentOnItsObject()
	{
		PlayerLoop.Reset();
		GameObject scene = new GameObject("gold note store");
		scene.AddComponent<GoldNoteStoreServiceRegistration>();
		TWGoldNoteStoreModel model = scene.AddComponent<TWGoldNoteStoreModel>();

		Assert.Same(model, ServiceLocator.Get.GetService<GoldNoteStoreModel>());
	}
}
