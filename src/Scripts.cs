    /*
     * Runs the cue cards of a rhythm level, the after-song score tally, two timed visual effects
     * and the avatar item data. Each CueCardPart is one tap or swipe cue. It is taken from a
     * shared static pool, set up by Init, and scored against the song's player time when touched
     * or when its time passes, then returned with RetireToPool. PostGamePresenter and PostGameView
     * form a loop: the presenter sets a target value on the view, and the view counts up to it
     * each frame and raises CountFinishedEvent, which makes the presenter set the next target.
     * AvatarItem paints its texture into a body's skin material and attaches mesh parts to named
     * bones, while ClosetItem wraps an item pack with fallback values for a pack-less entry.
     */
    using UnityEngine;
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public class CueCardPart : MonoBehaviour, ITouchEventSubscriber
    {
    public delegate void ClearedAnimationCompleteDelegate(CueCardPart part);

    public event ClearedAnimationCompleteDelegate ClearedAnimationCompleteEvent;

    public delegate void CompletedDelegate(CueCardPart part);

    public event CompletedDelegate CompletedEvent;

    /// <summary>
    /// Parts waiting for reuse, shared by every card. RetireToPool adds to it and
    /// GetAvailableCardPart removes from it, both under a lock on the list.
    /// </summary>
    private static List<CueCardPart> availablePartPool = new List<CueCardPart>();

    private CardPartState _state;

    public CardPartState State
    {
    get { return _state; }
    set
    {
    // Work is done only on a real change. The text stays visible only in Idle and Highlight, so
    // Complete and Fail cards show no text.
    if (value != _state)
    {
    _state = value;
    SetAnimation();
    spriteText.Hide(State != CardPartState.Idle && State != CardPartState.Highlight);
    }
    }
    }

    public PackedSprite cardSprite;
    public PackedSprite bridgeSprite;
    public PackedSprite haloSprite;
    public SpriteText spriteText;
    public TouchArea touchArea;
    public Color activeTextColor;
    public Color inactiveTextColor;
    public float haloPreStartSeconds;
    public float haloStartScale;
    public float snapApartDistance;
    public float snapJoinedDistance;
    public float bridgeDistanceOffset;
    public float bridgeOffsetZ;
    public float swipeCompleteThreshold;
    public bool vibrateOnEarlyHits;
    public bool m_DrawHalo = true;
    /// <summary>
    /// Horizontal space the part takes in the card row. A last part is only the card. A tap adds a
    /// snap gap, and an unfinished swipe adds the bridge that has not yet been dragged through. For
    /// example, Length 200 with 50 dragged adds bridgeDistanceOffset + 150.
    /// </summary>
    public float Width
    {
    get
    {
    if (isLastPart)
    {
    return cardSprite.width;
    }

    if (Part.Type == PartType.Tap)
    {
    return cardSprite.width + (Completed ? snapJoinedDistance : snapApartDistance);
    }
    else
    {
    return cardSprite.width + (Completed ? snapJoinedDistance : bridgeDistanceOffset + Part.Length - swipeDrag);
    }
    }
    }

    public IPart Part { get; private set; }
    public CardPieceType PieceType { get; private set; }

    public bool Completed { get; private set; }
    public float Quality { get; private set; }
    public Vector3 waitingPoolPosition;

    private LL2SongModel songModel;
    private int haloPreStart;
    private float swipeDrag;
    private float bridgeInitialWidth;
    private CueCardPart previousPart;

    private bool isLastPart;
    private bool showingLegendPower;
    private Vector3 anchorPoint;
    private float swipeTapTime;   

    private bool m_Paused = false;
    public bool Paused  
    {
    get { return m_Paused; }
    set{m_Paused = value;}
    }

    private LL2ScoreModel ScoreModel
    {
    get { return ServiceManager.GetService<GameModelService>().GameModel.ScoreModel; }
    }

    /// <summary>
    /// Resets a pooled or new part for a new cue. The previous part gates touches: a touch counts
    /// as early until that part is Completed.
    /// </summary>
    public void Init(IPart part, CardPieceType pieceType, LL2SongModel songModel, CueCardPart previousPart, bool isLastPart)
    {
    State = CardPartState.Idle;
    Completed = false;
    Quality = 0;
    swipeDrag = 0.0f;
    Paused = false;
    gameObject.SetActiveRecursively(true);

    Part = part;
    PieceType = pieceType;
    this.songModel = songModel;
    this.previousPart = previousPart;
    this.isLastPart = isLastPart;

    // Converts seconds to the units of the song's times. For example, 0.5 seconds gives 500, which
    // is the width of the halo and scoring windows.
    haloPreStart = Mathf.RoundToInt(haloPreStartSeconds * 1000);

    spriteText.Text = Part.Text;
    spriteText.SetColor(Part.Active ? activeTextColor : inactiveTextColor);
    spriteText.Hide(false);

    cardSprite.SetAnimCompleteDelegate(OnAnimationComplete);

    bridgeSprite.transform.localPosition = Vector3.zero;
    bridgeSprite.Hide(Part.Type != PartType.Swipe);

    haloSprite.Hide(true);

    // Starts and at once pauses the halo on the animation index equal to the piece type, so each
    // piece type shows its own halo look.
    haloSprite.DoAnim((int)PieceType);
    haloSprite.PauseAnim();

    SetAnimation();
    }

    public void RetireToPool()
    {
    // Detaching and deactivating stops Update and touches. Clearing Part makes Update and
    // SetAnimation return early while the part sits in the pool.
    transform.parent = null;
    transform.localPosition = waitingPoolPosition;
    gameObject.SetActiveRecursively(false);
    Part = null;
    lock (availablePartPool)
    {
    availablePartPool.Add(this);
    }
    }

    /// <summary>
    /// Reuses the oldest pooled part, or clones the prefab and resizes its sprites when the pool is
    /// empty. The touch area is reset because a swipe's first touch enlarges it.
    /// </summary>
    public static CueCardPart GetAvailableCardPart(CueCardPart prefab)
    {
    CueCardPart part = null;
    lock (availablePartPool)
    {
    if (availablePartPool.Count > 0)
    {
    part = availablePartPool[0];
    availablePartPool.RemoveAt(0);
    }
    }

    if (part == null)
    {
    part = (CueCardPart)Instantiate(prefab);
    SpriteResizer resizer = part.GetComponent<SpriteResizer>();
    resizer.ResizeSprites();
    }

    part.State = CardPartState.Idle;
    part.Completed = false;
    part.touchArea.size.x = 50.0f;
    part.touchArea.size.y = 35.0f;
    return part;
    }

    /// <summary>
    /// Destroys every pooled part at once and empties the pool. Parts that are still in use are not
    /// touched.
    /// </summary>
    public static void FlushCardPartPool()
    {
    lock (availablePartPool)
    {
    foreach (CueCardPart part in availablePartPool)
    {
    DestroyImmediate(part.gameObject);
    }
    availablePartPool.Clear();
    }
    }

    private void Awake()
    {
    touchArea.projectionCamera = UIManager.instance.rayCamera;

    touchArea.size.x = 50.0f;
    touchArea.size.y = 35.0f;
    }

    private void CalculateOldHalo()
    {
    if(Part.Active)
    {

    // The fraction of the halo window still left before the cue starts.
    float haloScale = ((float)(Part.StartTime - songModel.PlayerTime) / ((float)haloPreStart));
    if(haloScale > 0 && haloScale < 1 && m_DrawHalo)
    {
    haloSprite.Hide(false);
    haloSprite.transform.localScale = Vector3.one * (1 + haloScale * haloStartScale);
    }else
    {
    haloSprite.Hide(true);
    }

    }
    }

    private void CalculateNewHalo()
    {
    if(Part.Active && Part.Active && !Completed)
    {
    // Positive only before the start time and below 1 only within haloPreStart of it. For example,
    // with haloPreStart 1000, 250 before the start and haloStartScale 2, the ratio is 0.25 and the
    // scale is 1.5, shrinking to 1 at the start.
    float haloScale = ((float)(Part.StartTime - songModel.PlayerTime) / ((float)haloPreStart));
    if(haloScale > 0 && haloScale < 1 && m_DrawHalo)
    {
    haloSprite.Hide(false);
    haloSprite.transform.localScale = Vector3.one * (1 + haloScale * haloStartScale);

    }else
    {
    haloSprite.Hide(true);
    }
    }
    }
    private void Update()
    {
        
    if (songModel == null || Part == null)
    return;

    // Inactive parts need no input: they complete by themselves once player time passes their
    // start.
    if (!Part.Active && !Completed)
    {
    if (songModel.PlayerTime > Part.StartTime)
    {
    Complete();
    }
    }

    // Once the start time has passed, an unscored part is highlighted for haloPreStart more, the
    // span in which a late hit still earns some quality.
    if (!Completed &&
    State != CardPartState.Complete &&
    State != CardPartState.Fail &&
    songModel.PlayerTime > Part.StartTime &&
    songModel.PlayerTime < Part.StartTime+haloPreStart)
    {
    State = CardPartState.Highlight;
    }

    
    CalculateNewHalo();
    }

    private void LateUpdate()
    {
    if (Part.Type == PartType.Swipe)
    {
    // The bridge is stretched by scaling the sprite to the length not yet dragged. For example,
    // Length 200, 50 dragged and a sprite width of 100 give an x scale of 1.5.
    float bridgeLength = Part.Length - swipeDrag;
    float bridgeScale = bridgeLength / bridgeSprite.width;
    bridgeSprite.transform.localScale = new Vector3(bridgeScale, 1, 1);

    // Centres the bridge to the right of the card: half the card plus the join gap, then half the
    // bridge.
    float cellOffset = (cardSprite.width + snapJoinedDistance) / 2 + bridgeLength / 2;
    bridgeSprite.transform.localPosition = Vector3.forward * bridgeOffsetZ + Vector3.right * cellOffset;
    }

    // Changes the idle look when legend power turns on or off, since SetAnimation picks the legend
    // animation only in Idle.
    if (State == CardPartState.Idle && showingLegendPower != ScoreModel.LegendPowerActive)
    {
    showingLegendPower = ScoreModel.LegendPowerActive;
    SetAnimation();
    }
    }

    public void Complete()
    {
    CompleteAt(songModel.PlayerTime);
    }

    /// <summary>
    /// Quality falls linearly from 1 at the start time to 0 at haloPreStart away. Early hits are
    /// also scaled by 0.9. For example, with a window of 500, a hit 100 early scores 0.8 times 0.9,
    /// which is 0.72. A hit 100 late scores 0.8, and anything 500 or more away scores 0.
    /// </summary>
    public void CompleteAt(float playerTime)
    {
    Completed = true;

    if (playerTime < Part.StartTime)
    {
    Quality = Mathf.Max(0.0f, (1.0f - Mathf.Max((Part.StartTime - playerTime)) / haloPreStart))*0.9f;
    }
    else
    {
    Quality = Mathf.Max(0.0f, (1.0f - Mathf.Max((playerTime - Part.StartTime)) / haloPreStart));
    }

    haloSprite.Hide(true);
    if (CompletedEvent != null)
    CompletedEvent(this);
    }

    /// <summary>
    /// Animation indices are a base value per state plus the piece type offset. Idle and Highlight
    /// are paused, which holds a still frame, while Complete and Fail play through so
    /// OnAnimationComplete can report that the card has cleared.
    /// </summary>
    private void SetAnimation()
    {
    if (Part == null)
    return;

    CardPartAnims cardPartAnims = CardPartAnims.IdleLeft;
    switch (State)
    {
    case CardPartState.Idle:
    cardPartAnims = Part.Active ? ScoreModel.LegendPowerActive ? CardPartAnims.LegendLeft : CardPartAnims.IdleLeft : CardPartAnims.InactiveLeft;
    break;
    case CardPartState.Highlight:
    cardPartAnims = Part.Active ? CardPartAnims.HighlightedLeft : CardPartAnims.InactiveHighlightedLeft;
    break;
    case CardPartState.Complete:
    cardPartAnims = CardPartAnims.CompletedLeft;
    break;
    case CardPartState.Fail:
    cardPartAnims = CardPartAnims.FailLeft;
    break;
    }

    cardSprite.DoAnim((int)cardPartAnims + (int)PieceType);

    if (State == CardPartState.Complete || State == CardPartState.Fail)
    bridgeSprite.Hide(true);
    else
    cardSprite.PauseAnim();
    }

    /// <summary>
    /// Complete and Fail animations ending tell listeners the card may be removed. An idle card
    /// that finished the wrong-touch flash plays its resting animation again.
    /// </summary>
    private void OnAnimationComplete(SpriteBase sprite)
    {
    if (State == CardPartState.Complete || State == CardPartState.Fail)
    {
    if (ClearedAnimationCompleteEvent != null)
    ClearedAnimationCompleteEvent(this);
    }
    else if (State == CardPartState.Idle && sprite.CurAnimIndex >= (int)CardPartAnims.RightToWrong && sprite.CurAnimIndex <= (int)CardPartAnims.RightToWrongLegend)
    {
    SetAnimation();
    }
    }

    public void OnTouchEvent(TouchArea sender, TouchInfo info)
    {
    if (Paused)
    {
    Debug.Log(": -------------->: paused: " );
    return;
    }
    
    if (songModel == null || Part == null)
    return;

    if (Completed || State == CardPartState.Fail)
    return;

    // A touch is rejected as early when no halo is showing and the start is still more than one
    // window away, or when the previous part has not been completed. It flashes the wrong
    // animation and may vibrate.
    if ((haloSprite.IsHidden() && songModel.PlayerTime < (Part.StartTime - haloPreStart)) ||
    ((previousPart != null) && !previousPart.Completed))
    {
    cardSprite.PlayAnim((int)CardPartAnims.RightToWrong + (int)PieceType);
    if (vibrateOnEarlyHits)
    iPhoneUtils.Vibrate();
    }
    else if (Part.Type == PartType.Swipe && info.phase == TouchPhase.Moved)
    {
    Ray ray = sender.projectionCamera.ScreenPointToRay(info.position);
    // Drag this frame is how far the touch ray's x lies right of the card. The card then follows
    // the touch, but only to the right, along x.
    float dragAmount = ray.origin.x - transform.position.x;

    Vector3 cameraPosition = sender.projectionCamera.ScreenToWorldPoint(info.position);
    cameraPosition.x = Math.Max(cameraPosition.x, transform.position.x);
    cameraPosition.y = transform.position.y;
    cameraPosition.z = transform.position.z;
    transform.position = cameraPosition;

    if (dragAmount > 0)
    {
    swipeDrag += dragAmount;

    // Caps the total drag at the part's length.
    if (swipeDrag > Part.Length)
    {
    dragAmount -= (swipeDrag - Part.Length);
    swipeDrag = Part.Length;
    }

    // A swipe completes within swipeCompleteThreshold of full length. It is scored at the time the
    // swipe began, not when the drag ended.
    if (swipeDrag >= Part.Length - (swipeCompleteThreshold))
    {
    bridgeSprite.Hide(true);
    CompleteAt(swipeTapTime);
    }
    }
    }
    else if (Part.Type == PartType.Tap && info.phase == TouchPhase.Began)
    {
    Complete();
    }
    else if (Part.Type == PartType.Swipe && info.phase == TouchPhase.Began)
    {
    // Enlarges the hit area so the drag keeps reporting to this part while the finger moves.
    // GetAvailableCardPart restores the size.
    touchArea.size.x = 100;
    touchArea.size.y = 140;
    swipeTapTime = songModel.PlayerTime;
    }
    }

    #region Object Overrides

    public override string ToString()
    {
    return string.Format("[CueCardPart: State={0}, Width={1}, Part={2}, PieceType={3}, Completed={4}, Quality={5}]", State, Width, Part, PieceType, Completed, Quality);
    }

    #endregion

    }
public class FlashEffect : Effect
{
	public bool sparks;
	public float fadeIn;
	public float sustain;
	public Color flashColor;
	public Color textColor;
	public string text;
	public float backgroundDuration;
	public Vector3 maxBackgroundScale;
	
	private MeshRenderer backgroundMesh;
	private MeshRenderer textRenderer;
	
	protected override void StartEffect()
	{	
		// fadeIn is a fraction of the background time, and the background may last at most the
		// whole effect.
		fadeIn = Mathf.Clamp(fadeIn, 0.0f, 1.0f);
		backgroundDuration = Mathf.Clamp(backgroundDuration, 0.0f, duration);
	
		backgroundMesh = transform.GetChild(0).GetComponent<MeshRenderer>();
		
		// The background starts at zero size and grows in UpdateEffect.
		backgroundMesh.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		backgroundMesh.material.color = flashColor;
		
		GetComponent<TextMesh>().text = text;
		textRenderer = GetComponent<MeshRenderer>();
		textRenderer.material.color = textColor;
					
		ParticleAnimator animator = GetComponent<ParticleAnimator>();
		Color[] colors = new Color[animator.colorAnimation.Length];
		// Every particle color step uses the flash color with a random alpha between 0.7 and 1.0.
		for (int i = 0; i < colors.Length; ++i)
		{
			colors[i] = flashColor;
			colors[i].a = 0.7f + (UnityEngine.Random.value * 0.3f);
		}
		animator.colorAnimation = colors;
		
		particleEmitter.enabled = sparks;
		GetComponent<ParticleRenderer>().enabled = sparks;
	}
	
	protected override void UpdateEffect(float time)
	{		
		// Background scale follows a ramp over backgroundDuration: it grows during fadeIn, holds
		// during sustain, then shrinks. For example, with fadeIn 0.2 and sustain 0.3, a normalTime
		// of 0.1 gives 0.5, 0.4 gives 1, and 0.6 gives 1 - 0.4/0.8, which is 0.5. After the
		// background time the last scale is kept.
		float normalTime = time / backgroundDuration;
		if (normalTime < 1.0f)
		{
			float alpha;
			if (normalTime < fadeIn)
				alpha = normalTime / fadeIn;
			else if (normalTime < (fadeIn + sustain))
				alpha = 1.0f;
			else
				alpha = 1.0f - ((normalTime - fadeIn) / (1.0f - fadeIn));
		
			backgroundMesh.transform.localScale = alpha * maxBackgroundScale;
		}
		
		
		normalTime = time / duration;			
		// The text alpha drops in step with the effect's whole duration and reaches zero at its
		// end.
		textRenderer.material.color = textColor - new Color(0.0f, 0.0f, 0.0f, normalTime);
	}
}

public class LegendPowerEffect : Effect {
	private Color baseColor;
	private Vector3 localScale;
	
	void Awake()
	{
		// Keeps the authored scale so each start begins from the same size, since UpdateEffect
		// keeps adding to it.
		localScale = gameObject.transform.localScale;
	}

	protected override void StartEffect()
	{
		baseColor = renderer.material.color;
		gameObject.transform.localScale = localScale;
	}
	
	protected override void UpdateEffect(float time)
	{
		float normalTime;
		Vector3 scaleBase;
		// Before a time of 2, each call adds 1.25 to x and y with full alpha. After that, each
		// call adds 0.5 and subtracts time/(duration - 2) from the alpha.
		if (time < 2)
		{
			scaleBase = new Vector3(1.25f, 1.25f, 0);
			normalTime = 0;
		}
		else
		{
			scaleBase = new Vector3(0.5f, 0.5f, 0);
			normalTime = time / (duration - 2);				
		}
		gameObject.transform.localScale += scaleBase;
		renderer.material.color = baseColor - new Color(0.0f, 0.0f, 0.0f, normalTime);
	}
}

public class PostGamePresenter : MonoBehaviour, ITouchEventSubscriber
{

public LL2ScoreModel scoreModel;
public PostGameView view;
public GUICamera GameCamera;
public GameModel gameModel;
private bool m_Paused = false;

public bool Finished { get; private set; }  
public bool Paused  
{
get { return m_Paused; }
set{m_Paused = value;}
}

private PostGameState state;
void Start()
{
state = PostGameState.Inactive;
// Each finished count on the view moves the tally on one step.
view.CountFinishedEvent += StartNextCount;
}

public void Begin()
{
Debug.Log("PostGamePresenter.Begin()");
StartNextCount();
}

/// <summary>
/// Deactivates this object and every child, since GetComponentsInChildren includes the object's own
/// transform.
/// </summary>
public void ToggleVisibility()
{
foreach (Transform t in gameObject.GetComponentsInChildren<Transform>())
{
t.gameObject.SetActiveRecursively(false);
}
}
#region ITouchEventSubscriber Implementation

public void OnTouchEvent(TouchArea sender, TouchInfo info)
{
if (Paused)
{
return;
}
// Touches before the tally ends only vibrate. After it ends, a touch marks the screen Finished and
// hides it.
if (state == PostGameState.Finished)
{
Finished = true;
ToggleVisibility();
}
else
{
iPhoneUtils.Vibrate();
}
}

#endregion

#region Private Functions

/// <summary>
/// Each call gives the view its next target and resets the count speed. The steps are points, item
/// bonus percent, total points, silver stars and song stars, and then the continue button is shown.
/// In the Finished state no case matches, so further events do nothing.
/// </summary>
private void StartNextCount()
{
switch (state)
{
case PostGameState.Inactive:
state = PostGameState.PointsTally;
view.SetNextCount();
view.Score = scoreModel.Points;
view.PlayCrowdSfx(scoreModel.Stars);
break;
case PostGameState.PointsTally:
view.SetNextCount();
state = PostGameState.ItemBonusTally;
// The bonus is a fraction shown as a whole percent. For example, 0.25 becomes 25.
view.ItemBonuses = Mathf.RoundToInt(100.0f * scoreModel.TotalScoreItemsBonus);
break;
case PostGameState.ItemBonusTally:
view.SetNextCount();
state = PostGameState.TotalPointsTally;
view.TotalScore = scoreModel.PointsWithBonuses;
break;
case PostGameState.TotalPointsTally:
view.SetNextCount();
state = PostGameState.SilverStarTally;
view.CrowdCred = scoreModel.SilverStars;
break;
case PostGameState.SilverStarTally:
view.SetNextCount();
state = PostGameState.SongStarTally;
view.Stars = scoreModel.Stars;
break;
case PostGameState.SongStarTally:
view.SetNextCount();
state = PostGameState.Finished;
view.Finished = true;
break;
}
}
#endregion

}

public class PostGameView : MonoBehaviour {

public delegate void CountFinishedDelegate();
public event CountFinishedDelegate CountFinishedEvent;

/// <summary>
/// The format adds thousands separators: 12345 shows as "12,345".
/// </summary>
private const string PointsFormat = "{0:#,###0}";
private const string PercentFormat = "{0:#,###0}%";

public OutlinedText scoreLabel;
public OutlinedText scoreValue;
public OutlinedText crowdCredLabel;
public OutlinedText crowdCredValue;
public OutlinedText itemBonusesLabel;
public OutlinedText itemBonusesValue;
public OutlinedText totalScoreLabel;
public OutlinedText totalScoreValue;
public OutlinedText starsLabel;
public StarsView starsView;

public TouchArea continueButton;
public float pointsCountRate;
public float starsCountRate;

public Effect countFinishedEffect;
public AudioSource scoreTallySfx;
public AudioSource starCountSfx;

public AudioSource crowdLetDownSfx;
public AudioSource crowdExcitedSfx;
public AudioSource crowdRoaringSfx;

public int starsForRoaringCrowd;
public int starsForExcitedCrowd;
// private instance variables
private float displayedScore;
private float displayedTotalScore;
private float displayedItemBonuses;
private float displayedCrowdCred;
private float displayedStars;

private float _pointsCountRate;
private float _pointsCountVelocity;
private float _pointsCountAccel;

// Models
public int Score { get; set; }
public int TotalScore { get; set; }
public int ItemBonuses { get; set; }
public int CrowdCred { get; set; }
public int Stars { get; set; }
public bool Finished 
{
// The continue button's active state is how the tally's end is read and shown.
get { return continueButton.gameObject.active; }
set { continueButton.gameObject.SetActiveRecursively(value); }
}


void Awake()
{
// Finds the crowd-cred bonus icon by object name, then hides the whole tree and turns only the
// root back on so Update keeps running.
foreach (Transform t in gameObject.GetComponentsInChildren<Transform>())
{
if (t.gameObject.name == "CrownCredBonusicon")
{
m_CrowdCredBonusSprite = t.gameObject.GetComponent<PackedSprite>();
}

t.gameObject.SetActiveRecursively(false);
}
gameObject.active = true;

// A value of -1 means a counter has no target yet. Increment leaves it alone and DisplayValue
// keeps it hidden until the presenter sets a real value.
Stars = CrowdCred = ItemBonuses = TotalScore = Score = -1;
displayedScore = displayedTotalScore = 
displayedItemBonuses = displayedCrowdCred = displayedStars = -1;
scoreTallySfx.loop = true;
}

void Update()
{
UpdateCounts();
UpdateDisplay();
}

#region Public Functions
public void PlayCrowdSfx (int stars)
{
if (stars >= starsForRoaringCrowd)
{
crowdRoaringSfx.Play();
}
else if (stars >= starsForExcitedCrowd)
{
crowdExcitedSfx.Play();
}
else
{
crowdLetDownSfx.Play();
}
}

public void SetNextCount()
{
_pointsCountRate = pointsCountRate;
_pointsCountVelocity = 0.0f;
_pointsCountAccel = 0.0f;
_startCountTime = Time.time;
}

#endregion

#region Private Functions
private PackedSprite m_CrowdCredBonusSprite = null;
private float _startCountTime;

private void UpdateCounts()
{
bool updated = false;

// Each of the four point counters steps toward its target. Any change counts as progress for the
// speed-up and the looping tally sound.
updated |= Increment (ref displayedScore, Score, _pointsCountRate, scoreValue.transform, true);
updated |= Increment(ref displayedItemBonuses, ItemBonuses, _pointsCountRate, itemBonusesValue.transform, true);
updated |= Increment(ref displayedTotalScore, TotalScore, _pointsCountRate, totalScoreValue.transform, true);
updated |= Increment(ref displayedCrowdCred, CrowdCred, _pointsCountRate, crowdCredValue.transform, true);

if (updated)
{
// The speed-up works in steps. The acceleration becomes at least 20 on the first changing frame,
// so velocity grows by about 20 a frame and the rate by the growing velocity, with velocity capped
// at 10000. For example, the rate stays at its start for two frames and then gains 20, 40.05 and
// so on.
_pointsCountRate += _pointsCountVelocity;
_pointsCountVelocity += _pointsCountAccel;
if (_pointsCountVelocity >= 10000.0f)
{
_pointsCountVelocity = 10000.0f;
}
_pointsCountAccel = Mathf.Max(20.0f, _pointsCountAccel + 0.05f);
}

if (updated && !scoreTallySfx.isPlaying)
{
scoreTallySfx.Play();
}
else if (!updated && scoreTallySfx.isPlaying)
{
scoreTallySfx.Stop();
}

// Stars count at their own rate, with no time cap and no tally sound.
Increment(ref displayedStars, Stars, starsCountRate, starsView.transform, false);
}

private void UpdateDisplay()
{	
DisplayValue (displayedScore, scoreLabel, scoreValue, PointsFormat);
DisplayValue (displayedItemBonuses, itemBonusesLabel, itemBonusesValue, PercentFormat);
DisplayValue (displayedTotalScore, totalScoreLabel, totalScoreValue, PointsFormat);
DisplayValue (displayedCrowdCred, crowdCredLabel, crowdCredValue, PointsFormat);

// Once crowd cred is shown, the bonus icon shows the frame numbered by the current credit boost.
if (displayedCrowdCred >= 0 && m_CrowdCredBonusSprite != null)
{
m_CrowdCredBonusSprite.SetCurFrame(ServiceLocator.Get.GetService<CreditBoostModel>().CreditBoost);
m_CrowdCredBonusSprite.PauseAnim();
}

if (displayedStars > 0)
{
starsLabel.gameObject.SetActiveRecursively(true);
starsView.gameObject.SetActiveRecursively(true);
// A star sound plays each time the rounded star count moves.
int newCount = Mathf.RoundToInt(displayedStars);
	
int currentCount = starsView.Count;
if (currentCount != newCount)
{
starsView.Count = newCount;
starCountSfx.Play();
}
}
}

/// <summary>
/// Moves current toward target at rate per second, never down and never past the target. Counts
/// with maxTime jump to the target 1.5 seconds after SetNextCount. Reaching the target raises
/// CountFinishedEvent and, for positive targets, spawns the finish effect at the counter. Returns
/// whether the value changed.
/// </summary>
private bool Increment(ref float current, float target, float rate, Transform finishedEffectParent, bool maxTime)
{
if (current < target)
{
if (maxTime && Time.time > _startCountTime + 1.5f)
current = target;

float lastCurrent = current;
			
current = Mathf.Clamp(current + (rate * Time.deltaTime), current, target);
			
if (current == target)
{
CountFinishedEvent();
if (target > 0)
{
Instantiate(countFinishedEffect, finishedEffectParent.position, Quaternion.identity);
}
}

return lastCurrent != current;				
}
	
return false;
}

private static void DisplayValue(float f, OutlinedText labelText, OutlinedText valueText, string valueFormat)
{
// A value first shown stays shown, because nothing here hides the label again.
int value = Mathf.RoundToInt(f);

// Omit displaying anything if the value has not reached 0 yet.
if (value >= 0)
{ 
labelText.gameObject.SetActiveRecursively(true);
valueText.gameObject.SetActiveRecursively(true);
valueText.Text = string.Format(valueFormat, value);
}
}
#endregion

}

/// <summary>
/// Represents an avatar item in the game
/// </summary>
public class AvatarItem : MonoBehaviour
{

public int Id;

public string displayName;

public bool removeFemaleHair;

public Texture2D thumbnail;

public bool premiumItem;

public float pointsBonus;

public bool maleUsable;

public bool femaleUsable;

public AvatarItemType itemType;

public Texture componentsTexture;

public Texture avatarTexture;

public AvatarTextureArea avatarTextureArea;

public string DisplayName { get { return displayName; } }

public void InstantiateAndAttach(AvatarBody target)
{
// Only items with a texture area and a texture paint the skin. The edited material array is
// assigned back because Renderer.materials returns copies.
if (avatarTextureArea != AvatarTextureArea.None && avatarTexture != null)
{
Renderer r = target.SkinRenderer;
Material[] mats = r.materials;
int materialIndex = target.GetMaterialIndexForTextureArea(avatarTextureArea);
Texture2D original = (Texture2D)mats[materialIndex].mainTexture;
Texture2D modified = LayerTextures(original, mats[materialIndex].mainTextureOffset, (Texture2D)avatarTexture);
// Keeps the original texture when layering failed.
mats[materialIndex].mainTexture = modified != null ? modified : original;
r.materials = mats;
}

// add parts
AvatarItemComponent[] realComponents = GetComponents<AvatarItemComponent>();
// Every AvatarItemComponent on this object becomes a mesh on the target's bones, textured with
// componentsTexture.
foreach (AvatarItemComponent c in realComponents)
{
var go = c.InstantiateAndAttach(target.transform);
go.GetComponent<MeshRenderer>().material.mainTexture = componentsTexture;
}
}

private Texture2D LayerTextures(Texture2D baseTexture, Vector2 offset, params Texture2D[] layers)
{
// Turns the material's fractional offset into a start index in the flat pixel array. For example,
// a 256x256 base with offset (0.5, 0.25) gives p = (128, 64) and xy = 128 + 64*256, which is
// 16512.
Vector2 p = new Vector2(baseTexture.width * offset.x, baseTexture.height * offset.y);
int xy = Mathf.RoundToInt(p.x + (p.y * baseTexture.width));

try
{
var pixels = baseTexture.GetPixels();

foreach (Texture2D layer in layers)
{
// Pixel i of a layer lands at xy + i, so each layer is laid over the base as one run of
// consecutive pixels. Fully transparent pixels leave the base as it was.
var rgba = layer.GetPixels();
for (int i = 0; i < rgba.Length; ++i)
{
// only blit at alpha > 0
if (rgba[i].a > 0)
{
pixels[xy + i] = rgba[i];
}
}
}

Texture2D newTexture = new Texture2D(baseTexture.width, baseTexture.height, TextureFormat.ARGB32, true);
newTexture.name = string.Format("{0}.{1}", baseTexture.name, name);
// Every generated texture is tracked so ClearRuntimeGeneratedTextures can destroy it later.
RuntimeGeneratedTextures.Add(newTexture);
newTexture.SetPixels(pixels);
newTexture.Apply();
return newTexture;
}
catch (System.Exception e)
	    {
		    // Any failure while copying pixels is logged and gives null, which makes the caller
		    // keep the original texture.
		    Debug.LogError(string.Format("<{0}> AvatarItem[{1}].LayerTextures({2}, {3}, {4}) ERROR: {5}",
							Time.time, Id, baseTexture.name,
							offset, layers, e));
			return null;
		}
}

/// <summary>
/// Textures made at run time by every AvatarItem, shared so they can all be destroyed in one call.
/// </summary>
private static List<Texture2D> RuntimeGeneratedTextures = new List<Texture2D>();

/// <summary>
/// Destroys every tracked texture and starts a new empty list.
/// </summary>
public static void ClearRuntimeGeneratedTextures()
{
foreach (Texture2D t in RuntimeGeneratedTextures)
{
DestroyImmediate(t);
}
RuntimeGeneratedTextures.Clear();
RuntimeGeneratedTextures = null;
RuntimeGeneratedTextures = new List<Texture2D>();
}
}

public class AvatarItemComponent : MonoBehaviour
{

public MeshFilter mesh;

public string bonePath;

public MeshFilter InstantiateAndAttach(Transform target)
{
// Clones the mesh, puts it under the bone found at bonePath below target, offsets it by the bone
// position and resets its local scale to one.
MeshFilter go = Instantiate(mesh) as MeshFilter;
Transform bone = target.Find(bonePath);
go.transform.parent = bone;
go.transform.position += bone.position;
go.transform.localScale = Vector3.one;
return go;
}
}

/// <summary>
/// Decorates an <see cref="IAvatarItemPack"/> to add behaviors used by
/// the interface of <see cref="ClosetView"/> and <see cref="ClosetPresenter"/>.
/// </summary>
public class ClosetItem : Model
{
/// <summary>
/// Null for the Remove entry. Most properties then fall back to defaults: id -1, name "null",
/// owned, worth nothing.
/// </summary>
private IAvatarItemPack itemPack;
public int ItemId { get { return itemPack != null ? itemPack.Id : -1; } }
public AvatarItemType ItemType { get { return itemPack != null ? itemPack.ItemType : AvatarItemType.Accessory; } }

// Use the Name property for display
public string Name { get { return itemPack != null ? itemPack.Name : "null"; } }
public Texture2D Thumbnail { get { return itemPack != null ? itemPack.Thumbnail : null; } }
public float Bonus { get { return itemPack != null ? itemPack.Bonus : 0.0f; } }
public ItemBonusType BonusType { get { return itemPack != null ? itemPack.BonusType : ItemBonusType.None; } }
public int Price { get { return itemPack != null ? itemPack.Price : 0; } }
/// <summary>
/// An item is premium only when priced in gold notes.
/// </summary>
public bool PremiumItem { get { return itemPack != null && itemPack.CurrencyType == ItemPurchaseCurrency.GoldNotes; } }
public bool Owned { get { return itemPack != null ? itemPack.Owned : true; } }
public bool MaleUsable { get { return itemPack != null ? itemPack.Male : false; } }
public bool FemaleUsable { get { return itemPack != null ? itemPack.Female : false; } }
public AvatarItem Item { get { return itemPack.Item; } }
/// <summary>
/// Checks the price against the gold notes balance for premium items and against silver stars for
/// all others.
/// </summary>
public bool IsAffordable
{
get
{
if (PremiumItem)
{
return Price <= ServiceLocator.Get.GetService<MyGoldNotesModel>().Qty;
}

return Price <= ServiceLocator.Get.GetService<MySilverStarsModel>().Qty;
}
}

/// <summary>
/// Null pack constructor, used for defining ClosetItem.Remove.
/// </summary>
private ClosetItem()
{
}

public ClosetItem(IAvatarItemPack itemPack)
{
this.itemPack = itemPack;
}

/// <summary>
/// The single shared entry with no pack, used for removing an item.
/// </summary>
public static readonly ClosetItem Remove = new ClosetItem();

public override string ToString()
{
return "ClosetItem[itemId=" + ItemId
+ ", itemType=" + ItemType + ", name=" + Name
+ ", thumb=" + (Thumbnail != null ? (Thumbnail.name) : "null")
+ "]";
}
}
