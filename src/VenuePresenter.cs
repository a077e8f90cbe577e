/*
 * Spawns the prefab for the selected venue and plays its intro once. Setting ActiveVenue
 * instantiates every prefab whose venue matches and keeps the last one. Update starts the intro on
 * the first frame and notifies the handler when the intro movie finishes.
 */
using UnityEngine;

public class VenuePresenter : MonoBehaviour, IPresenter  
{
    public VenueView[] venuePrefabs;

    public IVenueIntroFinishedHandler VenueIntroFinishedHandler { get; set; }

    public Venue ActiveVenue
    {
        get { return _activeVenue; }
        set
        {
            _activeVenue = value;
            activeVenueView = null;

            foreach (var venuePrefab in venuePrefabs)
            {
                if (venuePrefab.venue == ActiveVenue)
                {
                    activeVenueView = (VenueView)Instantiate(venuePrefab);
                }
            }
        }
    }

    private Venue _activeVenue;
    private VenueView activeVenueView;

    private bool introStarted;
    private bool introFinished;

    void Awake ()
    {
        introFinished = false;
    }
	
    void Update () 
    {
        // introFinished stays true afterwards, so the handler is notified only once.
        if (!introFinished)
        {
            if (!introStarted)
            {
                // A venue must already be chosen here, as VenueModel's Awake does before any
                // Update runs.
                activeVenueView.PlayIntro();
                introStarted = true;
            }
            else if (activeVenueView.IntroMovieFinished)
            {
                introFinished = true;
                VenueIntroFinishedHandler.OnVenueIntroFinished();
            }
        }
    }
}
