/// <summary>
/// Presenter tied to a read-only Place.
/// </summary>
public interface PlacePresenter : Presenter
{
	Place Place { get;}
}
