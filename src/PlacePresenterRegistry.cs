/// <summary>
/// Registers place presenters and looks them up by place, either untyped or as a given type.
/// </summary>
public interface PlacePresenterRegistry
{
    PlacePresenter GetPresenterForPlace(Place place);

    T GetPresenterForPlace<T>(Place place) where T: class, PlacePresenter;

    void RegisterPresenter(PlacePresenter p);
}
