using System.Collections;

using UnityEngine;

public class ScreenMenuManager : UIPanelManager
{
	#region Constants

	/// <summary>
	/// Panel indices used by BringIn and BringInImmediate; screen presenters return these as
	/// ScreenPanelIndex, so the values must not be reordered.
	/// </summary>
	public const int PANEL_INTRO = 0;
	public const int PANEL_MAIN_MENU = 1;
	public const int PANEL_SONG_SELECTION = 2;
	public const int PANEL_OPTIONS = 3;
	public const int PANEL_LEADER_BOARD_SONG_SELECTION = 4;
	public const int PANEL_STORE = 5;
	public const int PANEL_TUTORIAL = 6;
	public const int PANEL_PACK_DETAILS = 7;
	public const int PANEL_GOLD_NOTE_STORE = 8;
	public const int PANEL_EARN_FREE_GOLD_NOTES = 9;
	public const int PANEL_DIFFICULTY_SELECTION = 10;
    public const int PANEL_VIEW_CHARTS = 11;
    public const int PANEL_LEADER_BOARD = 12;
    public const int PANEL_ABOUT = 13;
    public const int PANEL_FREE_MUSIC_PLAYER = 14;
    public const int PANEL_SONG_CREDITS_SELECTION = 15;
    public const int PANEL_SONG_CREDITS = 16;
    public const int PANEL_LOCATION = 17;
    public const int PANEL_RECENT_LOCATIONS = 18;
    public const int PANEL_GAME_CREDITS = 19;
    public const int PANEL_SONG_RESULTS = 20;
    public const int PANEL_HANDLE_SELECTION = 21;
    public const int PANEL_TRANSFER_ACCOUNT = 22;
    public const int PANEL_TRANSFER_ACCOUNT_IMPORT = 23;
    public const int PANEL_ITEM_STORE = 24;
    public const int PANEL_CAREER = 25;
    public const int PANEL_MULTIPLAYER_CHALLENGES = 26;
    public const int PANEL_REFER_FRIEND = 27;
    public const int PANEL_VENUE_SELECTION = 28;

    #endregion

    #region Inspector Members

    public string m_introMusicResourceName;
    public MBPlacePresenterRegistry m_presenterRegistry;

    #endregion
    #region Member Variables
    
    private bool m_init = false;
	private AudioSource m_PlayingMusic;

    #endregion


    #region Methods
    /// <summary>
    /// Can be called many times; the m_init flag makes the scan and breadcrumb copy run only once,
    /// whichever caller arrives first.
    /// </summary>
    public void Init()
    {
    	// NOTE: To avoid race conditions, we need to make sure, the ScreenMenuManager is fully initialized before continuing
        if ( !m_init )
        {
            base.ScanChildren();
            // Breadcrumbs can be built only after ScanChildren has found the panels.
            CopyHistoryToBreadcrumbs();
            m_init = true;
        }
    }
    #endregion

    #region MonoBehaviour Overrides
    void Start()
    {
        Init();

        // An empty resource name still passes this check; only null skips the music.
        if (m_introMusicResourceName != null)
        {
            StartCoroutine(LoadAndPlayAudioClip());
        }
    }

    void OnDestroy()
    {
        if (m_PlayingMusic != null)
        {
            m_PlayingMusic.Stop();
            m_PlayingMusic = null;

            // Unloads the intro clip loaded through Resources once nothing references it.
            Resources.UnloadUnusedAssets();
        }
        base.OnDestroy();
    }

    #endregion

    #region Private Methods

    IEnumerator LoadAndPlayAudioClip()
    {
        // Waits until the end of the frame so the scene finishes setting up before loading and
        // playing.
        yield return new WaitForEndOfFrame();

        m_PlayingMusic = null;
        m_PlayingMusic = gameObject.GetComponent<AudioSource>();
        
       
        // With no AudioSource on this object the intro music is silently skipped.
        if (m_PlayingMusic != null)
        {
        	AudioClip clip = Resources.Load(m_introMusicResourceName) as AudioClip;
            m_PlayingMusic.clip = clip;
            m_PlayingMusic.Play();
        }
    }

    /// <summary>
    /// Rebuilds the back stack from place history, so going back after a scene load returns to the
    /// panels visited before it.
    /// </summary>
    private void CopyHistoryToBreadcrumbs()
    {
        PlaceHistoryModel placeHistoryModel = ServiceLocator.Get.GetService<PlaceHistoryModel>();

        // For each place in the history, see if there's a ScreenPanelPresenter registered
        // for the corresponding place.  If there is, add its panel to the breadcrumbs.
        foreach (Place place in placeHistoryModel.History)
        {
            ScreenPanelPresenter presenter = m_presenterRegistry.GetPresenterForPlace<ScreenPanelPresenter>(place);

            if (presenter != null)
            {
                UIPanel panel = presenter.UIPanel;
                if (panel != null)
                {
                    // Add to breadcrumbs
                    breadcrumbs.Add(panel);
                }
            }
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Brings in the panel.
    /// NB: It calls Init for you!!!
    /// </summary>
    /// <param name="panel">Panel to Bring in</param>
    /// <param name="immediate">If true, skips any Transitions on the way in.</param>
    public void BringInPanel(int panel, bool immediate)
    {
        // Init runs first because a presenter may bring in a panel before this object's Start.
        Init();

        if (immediate)
        {
            BringInImmediate(panel);
        }
        else
        {
            BringIn(panel);
        }
    }
    #endregion
}

public class ScreenModel : MonoBehaviour, Model
{
    public Camera m_guiCamera;

    /// <summary>
    /// Height of the Screen NOTE: We can modify this relative to another parameter in the future.
    /// </summary>
    public float ScreenHeight
    {
        // An orthographic size is half the view height, so a size of 5 gives a height of 10 world
        // units.
        get { return m_guiCamera.orthographicSize * 2f; }
    }

    /// <summary>
    /// Width of the Screen NOTE: We can modify this relative to another parameter in the future.
    /// </summary>
    public float ScreenWidth
    {
        // Width is height times aspect; for example 10 times 1.5 gives 15.
        get { return ScreenHeight * m_guiCamera.aspect; }
    }
}
