/*
 * On Awake, gives the venue presenter its intro-finished handler and selects the venue saved in
 * PlayerPrefs, or value 0 if none is saved.
 */
using UnityEngine;

public class VenueModel : MonoBehaviour, IModel
{
    public const string PREF_SELECTED_VENUE = "SelectedVenue";

    public MonoBehaviour venueIntroFinishedHandler;
    public VenuePresenter venuePresenter;

    private void Awake()
    {
        venuePresenter.VenueIntroFinishedHandler = (IVenueIntroFinishedHandler)venueIntroFinishedHandler;

        venuePresenter.ActiveVenue = (Venue)PlayerPrefs.GetInt(PREF_SELECTED_VENUE, 0);
    }
}
