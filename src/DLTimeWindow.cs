/*
 * A window of time centered on a perfect moment, stored as a half-length. SetTimeWindow must be
 * called before UpdateTime gives real results; until then UpdateTime reports UNSET, with PctOff 1
 * and PctComplete 0. Once set, it classifies the time as BEFORE, DURING (edges included) or AFTER.
 * PctOff runs from 0 at the perfect moment to 1 at or past an edge, and PctComplete from 0 at the
 * start to 1 at the end. With perfect time 10 and length 2, time 9.5 gives DURING, PctOff 0.5 and
 * PctComplete 0.25.
 */
using UnityEngine;
using System.Collections.Generic;

public class DLTimeWindow {
	private float m_curTime;
	private State m_state;
	private bool m_timeWindowSet;
	private float m_pctOff;
	private float m_pctComplete;
	private float m_perfectTime;
	private float m_halfWindowLen;

	public DLTimeWindow() {}

	public static readonly IComparer<DLTimeWindow> SORT_BY_START_TIME 
			= new DLTimeWindowStartTimeSort();

	public DLTimeWindow SetTimeWindow(float perfectTime, float windowLen) 	{
		m_perfectTime = perfectTime;
		m_halfWindowLen = windowLen / 2F;
		m_timeWindowSet = true;
		return this;
	}

	public State CurState {
		get { return m_state; }
	}

	public float PerfectTime {
		get { return m_perfectTime; }
	}

	public float WindowLen {
		get { return m_halfWindowLen * 2F; }
	}

	public float StartTime {
		get { return m_perfectTime - m_halfWindowLen; }
	}

	public float EndTime {
		get { return m_perfectTime + m_halfWindowLen; }
	}

	public float CurTime {
		get { return m_curTime; }
	}

	public float TimeSinceStart {
		get { return CurTime - StartTime; }
	}
	
	public State UpdateTime(float time) {
		m_curTime = time;

		// Returns UNSET without storing it, so CurState keeps its previous value.
		if (!m_timeWindowSet) {
			m_pctOff = 1F;
			m_pctComplete = 0F;
			return State.UNSET;
		}

		float timeOff = time - m_perfectTime;
		float absTimeOff = Mathf.Abs(timeOff);

		if (timeOff > m_halfWindowLen) {
			m_state = State.AFTER;
		} else if (absTimeOff > m_halfWindowLen) {
			m_state = State.BEFORE;
		} else {
			m_state = State.DURING;
		}
		
		m_pctOff = Mathf.Clamp(absTimeOff, 0F, m_halfWindowLen) / m_halfWindowLen;
		m_pctComplete = 
				Mathf.Clamp((time - StartTime) / WindowLen, 0F, 1F);
		
		return m_state;
	}
	
	public float PctOff {
		get { return m_pctOff; }
	}
	
	public float PctComplete {
		get { return m_pctComplete; }
	}

	public enum State {
		UNSET, 
		BEFORE, 
		DURING,
		AFTER
	}

	public override string ToString() {
		return "DLTimeWindow[perfect=" + PerfectTime + ", win=" + WindowLen + 
				", startTime=" + StartTime + "]";
	}
}

/** Comparator comparing two time windows by just their start times. */
class DLTimeWindowStartTimeSort : IComparer<DLTimeWindow> {
	/// <summary>
	/// Orders by start time alone; windows with equal starts compare as 0 whatever their perfect
	/// times.
	/// </summary>
	public int Compare(DLTimeWindow obj1, DLTimeWindow obj2) {
		float o1st = obj1.StartTime;
		float o2st = obj2.StartTime;
		if (o1st > o2st) {
			return 1;
		} else if (o2st > o1st) {
			return -1;
		} else {
			return 0;
		}
	}
}
