/*
 * History of places with push, pop and peek, plus the full list.
 */
using System.Collections.Generic;

public interface PlaceHistoryModel : Model
{
    void PushPlace(Place place);
    Place PopPlace();
    Place PeekPlace();

    List<Place> History { get; }
}
