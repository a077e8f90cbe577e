/**
 * This is a base class that controls the transition between app "places" (also known as screens).
 * 
 * Usage:
 *  Define a set of Places (extend Place so Place has app specific enum value) which are just named places a UI transitions to.
 *  
 *  Create a PlaceController implementation which watches for change events to one or more models and then navigates to other
 *  places (by calling goToPlace()).
 */
public interface PlaceController: Presenter, PresenterWithId
{
    /// <summary>
    /// Returns a bool so the caller knows whether the move happened; HasPlace checks that a place
    /// is known.
    /// </summary>
    bool GoToPlace(Place place);

    bool HasPlace(Place place);

    Place CurrentPlace { get; }
}
