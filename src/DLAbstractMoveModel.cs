using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Base for a dance move. It schedules gesture windows from a timeline, averages the gesture
/// results into each iteration's result, and tracks on-deck, countdown and active states by beat.
/// </summary>
public abstract class DLAbstractMoveModel : Model, DLMoveModel {
	protected int m_timelineIx = 0;
	protected List<DLMoveGestureTimeWindow> m_timeline = null;
	
	private DLMoveState m_moveState;
	private bool m_isInit = false;
	private int m_countdownCount = -1;
	private int m_countdownLen = 4;
	
	private DLBeatTimeModel m_beatTimeModel = null;
	
	protected DLGestureModel[] m_gestures = null;
	protected abstract void SetupGestures();
	
	private List<DLResult> m_moveItrScores = new List<DLResult>();
	protected abstract int NumScoresInMoveItr { get; }
	private float m_moveResultPctOff = -1f;
	
	public abstract string MoveName { get; }
	public abstract string MoveId { get; }

	
	// Events ***************************************
	/// <summary>
	/// Fires each time a gesture model completes a move iteration. If gesture models dispatch their
	/// simple timing results directly, this can be used to compute the move score. For example: if a move has
	/// 4 iterations, with 4 dancers performing 4 gestures each, then this would fire 64 times:
	/// 4 & 4 for each gesture.
	/// </summary>
	public event DLGestureScoreEventHandler GestureScoreAdded;
	/// <summary>
	/// Fires after all the gestures have fired the appropriate number of GestureScoreAdded events.
	/// </summary>
	public event DLMoveItrScoreEventHandler MoveItrScored;
	
	
	// Constructor **********************************
	public DLAbstractMoveModel() { }
	
	
	// Methods **************************************
	public DLMoveModel SetBeatTimeModel(DLBeatTimeModel beatTimeModel) {
		m_beatTimeModel = beatTimeModel;
		return this;
	}
	
	public DLBeatTimeModel BeatTimeModel {
		get { return m_beatTimeModel; }
	}
	
	public DLMoveModel SetMoveItrs(int moveItrs) {
		MoveItrs = moveItrs;
		return this;
	}
	
	/// <summary>
	/// Should return a new generic instance of this model. For example, SimpleMoveModel should return a new instance of SimpleMoveModel.
	/// </summary>
	/// <returns>
	/// A copy of 'this' model.
	/// </returns>
	public virtual DLMoveModel NewInstance() {
		System.Type t = this.GetType();
		// Requires a public parameterless constructor on the concrete type; without one,
		// GetConstructor returns null and this throws.
		return t.GetConstructor(new Type[0]).Invoke(new object[0]) as DLMoveModel;
	}
	
	public void HandleGestureScore(int gestureId, int moveItr, DLResult result) {
		// add to the array of move results:
		m_moveItrScores.Add(result);
		OnGestureScoreAdded(gestureId, moveItr, result);
		
		// if we have enough gesture scores, compute the move's result:
		if(m_moveItrScores.Count >= NumScoresInMoveItr) {
			ScoreMove(moveItr);
		}
	}
	
	public void ScoreMove(int moveItr) {
		// compute results for all moves in move itr
			if(m_moveItrScores.Count > 0) {
			float pctOff = 1.0f;
			int nItrs = m_moveItrScores.Count;
			if(nItrs > 0) {
				float pctTotal = 0.0f;
				for(int i = 0; i < nItrs; i++) {
					pctTotal += m_moveItrScores[i].AdjustedPctOff;
				}
				// The average of AdjustedPctOff, e.g. 0.1, 0.3 and 0.2 give 0.2.
				pctOff = pctTotal / (float)nItrs;
			}
			m_moveResultPctOff = pctOff;
			
			// clear all items:
			m_moveItrScores.Clear();
			
			// Dispatch the Move itr Scored Event:
			OnMoveItrScored(moveItr, ResultFor(m_moveResultPctOff));
		}
	}
	
	protected void OnMoveItrScored(int moveItr, DLResult result) {
		if(MoveItrScored != null) MoveItrScored(this, new DLMoveItrScoreEventArgs(
			this,
			moveItr,
			result
		));
	}
	
	protected virtual DLResult ResultFor(float pctOff)
	{
		return new DLResult(pctOff, pctOff);
	}
	
	protected void OnGestureScoreAdded(int gestureId, int moveItr, DLResult result) {
		if(GestureScoreAdded != null) GestureScoreAdded(this, new DLGestureScoreEventArgs(
			this,
			gestureId,
			moveItr,
			ResultFor(result.AdjustedPctOff)
		));
	}
	
	
	public DLGestureModel[] Gestures {
		get { return m_gestures; }
	}
	
	// the beat where animation & sound begins
	public int OnDeckStartBeat {
		get; set;
	}
	
	public float OnDeckStartTime {
		get { return BeatStartTime(OnDeckStartBeat); }
	}
	
	public float MoveStartTime {
		get { return BeatStartTime(MoveStartsOnBeat); }
	}
	
	public float MoveEndTime {
		get {
			return BeatEndTime(MoveEndsOnBeat);
		}
	}
	
	public int MoveStartsOnBeat {
		get; set;
	}
	
	public int MoveEndsOnBeat {
		// Inclusive last beat, e.g. start beat 8 with 2 iterations of 4 beats ends on beat 15.
		get { return MoveStartsOnBeat + MoveActiveBeats - 1; }
	}
	
	public virtual int MoveBeatLen {
		get { return 4; }
	}
	
	public int MoveOnDeckBeats {
		get { return MoveStartsOnBeat - OnDeckStartBeat; }
	}
	
	public int MoveActiveBeats {
		get { return MoveItrs * MoveBeatLen; }
	}
	
	public int MoveItrs {
		get; set;
	}
	
	public void Init()
	{
		if(!m_isInit) {
			Rebuild();
		}
	}

	public void Rebuild() {
		SetupGestures();
		m_isInit = true;
	}
	
	public bool IsInit { get { return m_isInit; } }
	
	public virtual string MoveAnimationName {
		get { return MoveId; }
	}
	
	protected float PlayTime {
		get { return m_beatTimeModel.PlayTime; }
	}
	
	public float BeatPctOff {
		get { return m_beatTimeModel.BeatPctOff; }
	}
	
	protected float BeatStartTime(float beatNum) {
		// A beat's span runs half a beat either side of its perfect time.
		return BeatPerfectTime(beatNum) - m_beatTimeModel.BeatLenSecs/2f;
	}
	
	protected float BeatPerfectTime(float beatNum) {
		return m_beatTimeModel.BeatPerfectTime(beatNum);
	}
	
	protected float BeatTimeConversion(float beatNum) {
		return m_beatTimeModel.BeatTimeConversion(beatNum);
	}
	
	protected float BeatEndTime(float beatNum) {
		return BeatPerfectTime(beatNum) + m_beatTimeModel.BeatLenSecs/2f;
	}
	
	public float MoveResultPctOff {
		get { return m_moveResultPctOff; }
	}
	
	public DLMoveState MoveState {
		get { return m_moveState; }
	}
	
	public int CountdownCount {
		get { return m_countdownCount; }
	}
	
	
	public void UpdateMove() {
		// Gestures are built lazily on the first update.
		if(!m_isInit) Init();
		
		float playTime = PlayTime;
		
		// update gestures:
		foreach(DLGestureModel gm in Gestures) {
			gm.UpdateForTime(playTime);
		}
		
		// are we ready to process new gesture move timings?
		for(; m_timelineIx < m_timeline.Count; m_timelineIx++) {
			DLMoveGestureTimeWindow mgtw = m_timeline[m_timelineIx];
			if(playTime >= mgtw.TimeWindow.EndTime) {
				continue;
			}
			if(playTime >= mgtw.TimeWindow.StartTime) {
				foreach(int id in mgtw.GestureIxs) {
					DLGestureModel gm = Gestures[id];
					gm.SetGestureWindow(mgtw.TimeWindow.PerfectTime, mgtw.TimeWindow.WindowLen, mgtw.MoveItr, mgtw.WindowAcceptsInput);
					
					if(gm is DLReversableGestureModel) (gm as DLReversableGestureModel).IsInReverse = mgtw.Reverse;
					
					gm.UpdateForTime(playTime);
				}
			} else {
				break;
			}
		}
		
		UpdateMoveState();
	}
	
	
	// Utils **********************************************
	protected void UpdateMoveState() {
		int curBeat = BeatTimeModel.CurBeat;
		if(curBeat < OnDeckStartBeat || curBeat > MoveEndsOnBeat) {
			m_moveState = DLMoveState.INACTIVE;
		} else if(curBeat >= MoveStartsOnBeat) {
			m_moveState = DLMoveState.ACTIVE;
			m_countdownCount = -1;
		} else {
			// The countdown covers the last 4 beats before the start, e.g. start beat 20 counts 4,
			// 3, 2, 1 on beats 16 to 19.
			int countdownStart = MoveStartsOnBeat - m_countdownLen;
			if(curBeat < countdownStart) {
				m_moveState = DLMoveState.ON_DECK;
				m_countdownCount = -1;
			} else {
				m_moveState = DLMoveState.ON_DECK_COUNTDOWN;
				m_countdownCount = MoveStartsOnBeat - curBeat;
			}
		}
	}
	
	public override string ToString() {
		return "["+GetType()+" id="+MoveId+", OnDeckBeat="+OnDeckStartBeat+", StartBeat="+MoveStartsOnBeat+", EndBeat="+MoveEndsOnBeat+", StartTime="+MoveStartTime+", EndTime="+MoveEndTime+"]";
	}
}
