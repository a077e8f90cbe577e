/*
 * Draws the chase bar that compares player and challenger progress. Each percent set on it becomes
 * a target tab position along the bar, and each sample sets a tab's score and stars. Every frame
 * Update scales the bar with the game camera's zoom and slides it vertically toward the lyric or
 * beat position for the current song mode. It also steps both tabs toward their targets at
 * tabSpeed and snaps them when close. A tab's score counts up toward each new sample, and unless
 * alwaysCountUpScores is set it jumps to the final value once the tab arrives.
 */
using UnityEngine;

public class ChaseBarView : MonoBehaviour, IView 
{
    public MeshRenderer chaseBar;
    public Camera gameCamera;
    public float lyricMarqueeOffsetY;
    public float positionTransitionSpeed;
    public ChaseBarTabView playerTab;
    public ChaseBarTabView challengerTab;
    public float tabOrientationVerticalOffset;
    public float chaseBarMargin;
    public float tabSpeed;
    public float tabPositionSnapThreshold;
    public bool alwaysCountUpScores;

    private float _playerPercent;
    private float _challengerPercent;
    private PerformanceSample _playerSample;
    private PerformanceSample _challengerSample;
    
    private float startCameraSize;
    private float lyricGamePositionY;
    private float beatGamePositionY;
    /// <summary>
    /// Targets are recomputed only when a percent is set, so they depend on chaseBar's bounds at
    /// that moment.
    /// </summary>
    private Vector3 targetPlayerTabPosition;
    private Vector3 targetChallengerTabPosition;
        
    #region Properties

    public string PlayerName
    {
        get { return playerTab.Name; }
        set { playerTab.Name = value; }
    }

    public string ChallengerName
    {
        get { return challengerTab.Name; }
        set { challengerTab.Name = value; }
    }

    public float PlayerPercent
    {
        get { return _playerPercent; }
        set
        {
            _playerPercent = value;
            // This runs from Awake as well, so chaseBar and playerTab must already be assigned by
            // then.
            targetPlayerTabPosition = GetPositionForPercent(PlayerPercent, playerTab.orientation);
        }
    }

    public float ChallengerPercent
    {
        get { return _challengerPercent; }
        set
        {
            _challengerPercent = value;
            targetChallengerTabPosition = GetPositionForPercent(ChallengerPercent, challengerTab.orientation);
        }
    }

    public PerformanceSample PlayerSample
    {
        get { return _playerSample; }
        set
        {
            _playerSample = value;
            // Passing true makes the tab count up toward the new score instead of showing it at
            // once.
            playerTab.SetScore(PlayerSample.Score, true);
            playerTab.SetStars(PlayerSample.Stars);
        }
    }

    public PerformanceSample ChallengerSample
    {
        get { return _challengerSample; }
        set
        {
            _challengerSample = value;
            challengerTab.SetScore(ChallengerSample.Score, true);
            challengerTab.SetStars(ChallengerSample.Stars);
        }
    }

    private LL2SongModel SongModel
    {
        get { return ServiceManager.GetService<GameModelService>().GameModel.SongModel; }
    }
    
    #endregion

    #region Methods

    void Awake ()
    {
        PlayerPercent = 0;
        ChallengerPercent = 0;
        beatGamePositionY = transform.position.y;
        // Both resting heights are taken once from the start position; lyric mode sits
        // lyricMarqueeOffsetY above the beat position.
        lyricGamePositionY = transform.position.y + lyricMarqueeOffsetY;
    }

    void Start ()
    {
        if (gameCamera == null)
        {
            // When no camera is assigned, the first camera whose name contains "game", ignoring
            // case, is used.
            foreach (var cam in Camera.allCameras)
            {
                if (cam.name.ToLowerInvariant().Contains("game"))
                {
                    gameCamera = cam;
                    break;
                }
            }
        }
        startCameraSize = gameCamera.orthographicSize;

        // Both tabs start at the bar's left end, so they slide outward as their percents rise.
        playerTab.transform.position = GetPositionForPercent(0, playerTab.orientation);
        challengerTab.transform.position = GetPositionForPercent(0, challengerTab.orientation);
    }
	
	void Update ()
    {
        // Scale follows the camera's zoom relative to Start; for example, a start size of 5 and a
        // current size of 10 give a scale of 2.
        transform.localScale = Vector3.one*(gameCamera.orthographicSize/startCameraSize);

        var newY = SongModel.SongMode == SongMode.Lyric ? lyricGamePositionY : beatGamePositionY;
        if (transform.position.y != newY)
        {
            var change = Time.deltaTime*(transform.position.y < newY ? positionTransitionSpeed : -positionTransitionSpeed);
            // The step is clamped so the bar never passes newY. For example, y 0, newY 1, speed 10
            // and deltaTime 0.2 give a change of 2, which is clamped to 1.
            var clampedChange = change > 0 ? Mathf.Clamp(transform.position.y + change, transform.position.y, newY) : Mathf.Clamp(transform.position.y + change, newY, transform.position.y);
            transform.position = new Vector3(transform.position.x, clampedChange, transform.position.z);
        }

        var deltaTabSpeed = Time.deltaTime*tabSpeed;
        UpdateTabPosition(playerTab, targetPlayerTabPosition, deltaTabSpeed);
        UpdateTabPosition(challengerTab, targetChallengerTabPosition, deltaTabSpeed);
	}

    private void UpdateTabPosition(ChaseBarTabView tabView, Vector3 targetPosition, float delta)
    {
        var diff = targetPosition - tabView.transform.position;
        if (diff.magnitude < tabPositionSnapThreshold)
        {
            tabView.transform.position = targetPosition;
            if (!alwaysCountUpScores)
            {
                // The tab is identified by reference to choose which sample's score to show
                // without counting.
                tabView.SetScore(tabView == playerTab ? PlayerSample.Score : ChallengerSample.Score, false);
            }
        }
        else
        {
            // Each axis gets its sign, not a normalized direction. So diff (3, -0.5, 0) becomes
            // (1, -1, 0), and every moving axis advances a full delta per frame.
            var unit = new Vector3(diff.x < 0 ? -1 : diff.x > 0 ? 1 : 0, diff.y < 0 ? -1 : diff.y > 0 ? 1 : 0, diff.z < 0 ? -1 : diff.z > 0 ? 1 : 0);
            tabView.transform.position += unit*delta;
        }
    }

    private Vector3 GetPositionForPercent(float percent, ChaseBarTabOrientation orientation)
    {
        // For example, a bar 10 wide with a margin of 0.1 gives a width of 9. Percent 0 then lies
        // 4.5 left of the bar's position, and percent 1 lies 4.5 right of it.
        var totalWidth = chaseBar.bounds.size.x*(1-chaseBarMargin);
        var verticalOffset = orientation == ChaseBarTabOrientation.Outside ? -tabOrientationVerticalOffset : tabOrientationVerticalOffset;
        // Outside tabs move up by tab height times the offset and sit 2 units toward -z; Inside
        // tabs move down and sit at -3. Both use playerTab's height.
        return chaseBar.transform.position + Vector3.back*(orientation == ChaseBarTabOrientation.Outside ? 2 : 3) + Vector3.left*totalWidth/2 + Vector3.right*totalWidth*percent + Vector3.down*
               playerTab.GetTabHeight()*verticalOffset;
    }

    #endregion
}
