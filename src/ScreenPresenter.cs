using UnityEngine;

/// <summary>
/// 
/// A ScreenPresenter is just a View presenter that is the component to a PlacePresenter - which is a Singleton.
/// 
/// Performs housekeeping to make sure its correctly registered with the PlacePresenterRegistry
/// 
/// </summary>
public abstract class ScreenPresenter<ModelType, ViewType> : MBGenericViewComponentPresenter<ModelType, ViewType>, PlacePresenter
    where ModelType : class, Model
    where ViewType  : class, View
{
    public abstract Place Place
    {
        get;
    }

    /// <summary>
    /// Each presenter registers itself on Awake, so the registry knows it before any navigation.
    /// This requires an MBPlacePresenterRegistry in the scene.
    /// </summary>
    public void Awake()
    {
        // Since the ScreenPresenter is just doing this registration, nobody needs to call this
        // method, so put it inside Awake()
        PlacePresenterRegistry registry = (PlacePresenterRegistry)FindObjectOfType(typeof(MBPlacePresenterRegistry));
        registry.RegisterPresenter(this);
    }

    protected virtual bool GoToPlace(Place place)
    {
        return ServiceLocator.Get.GetService<AppController>().GoToPlace(place);
    }

}
