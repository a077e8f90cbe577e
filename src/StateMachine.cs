 
 /// <summary>
 /// Tracks a current and a previous state from STATES plus the time spent in the current one.
 /// ChangeState, which the State setter also uses, records the old state and zeroes the timer, even
 /// when the new state equals the old. UpdateState adds no time on its first call after a change,
 /// so IsNewState stays true through that first update. Both constructors go through ChangeState,
 /// so PrevState starts as STATE_START, the default of m_State.
 /// </summary>
 public class StateMachine { 
    public enum STATES{ 
        STATE_START = 0, 
        STATE_ACTIVE, 
        STATE_INACTIVE, 
        STATE_RESET, 
        STATE_TITLE, 
        STATE_RESULT, 
        STATE_PERFECT, 
        STATE_NOT_PERFECT, 
        STATE_IDLE, 
        STATE_DONE, 
        STATE_TAPIN_OFF, 
        STATE_TAPIN_NOTOUCH, 
        STATE_TAPIN_COUNTDOWN, 
        STATE_TAPIN_GO, 
        STATE_TAPIN_EXPIRED, 
        STATE_TAPIN_FAILED, 
 
        STATE_COUNT 
    }; 
     
    protected STATES m_State; 
    protected float m_StateTimer; 
    protected int m_ChangeCounter; 
    //////////////////////////////// 
    protected STATES m_PrevState = STATES.STATE_COUNT; 
     
     
    public StateMachine() { 
        ChangeState(STATES.STATE_START); 
    } 
     
    public StateMachine(STATES startState) 
    { 
        ChangeState(startState); 
    } 
     
    public STATES State{ 
        get{return m_State;} 
        set{ChangeState(value);} 
    } 
    public STATES PrevState { 
        get{return m_PrevState;} 
    } 
     
    public float StateTimer { 
        get {return m_StateTimer;} 
    } 
    public void UpdateState( float time ) { 
        if (m_ChangeCounter != 0) { 
            m_StateTimer += time; 
        } 
        m_ChangeCounter++; 
    } 
     
    public void ChangeState( STATES newState ) { 
        m_PrevState = m_State; 
        m_StateTimer = 0.0f; 
        m_State = newState; 
        m_ChangeCounter = 0; 
    } 
     
    public bool IsNewState() { 
        return m_StateTimer == 0.0f; 
    } 
}; 
