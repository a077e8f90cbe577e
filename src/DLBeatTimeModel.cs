/*
 * Converts between play time in seconds and beat numbers for a fixed BPM scaled by the time
 * provider's speed, with an optional offset in beats. A beat lasts 60/BPM seconds, and beat N ends
 * at (N + offset) beat lengths. Its perfect moment is half a beat before that end, and it starts
 * where beat N-1 ends. Beats count from 1: at 120 BPM, 1.2 s and no offset, the fractional beat is
 * 2.4, so CurBeat is 3, ending at 1.5 s with its perfect moment at 1.25 s.
 */
using UnityEngine;

public class DLBeatTimeModel {
	private DLTimeProvider m_timeProvider;
	private int m_bpm;
	private float m_firstBeatOff;

	public DLBeatTimeModel(DLTimeProvider timeProvider, int bpm) : this(timeProvider, bpm, 0F) {}

	public DLBeatTimeModel(DLTimeProvider timeProvider, int bpm, float firstBeatOff) {
		m_timeProvider = timeProvider;
		m_bpm = bpm;
		m_firstBeatOff = firstBeatOff;
	}

	public float BeatLenSecs {
		get { return 60F / BPM; }
	}

	public int CurBeat {
		get { return Mathf.Clamp(Mathf.FloorToInt(CurPerfectBeat) + 1, 1, int.MaxValue); }
	}
	
	public float CurPerfectBeat {
		get { return BeatForTime(PlayTime); }
	}

	public float BeatForTime(float time) {
		return time / BeatLenSecs - m_firstBeatOff;
	}

	public float BeatTimeConversion(float beatNum) {
		return BeatLenSecs * beatNum;
	}

	public float BeatStartTime(float beatNum) {
		return BeatEndTime(beatNum - 1F);
	}
	
	public float BeatPerfectTime(float beatNum) {
		return BeatEndTime(beatNum) - BeatLenSecs / 2F;
	}
	
	public float BeatEndTime(float beatNum) {
		return BeatLenSecs * (beatNum + m_firstBeatOff);
	}

	public float TimeToNextBeatSecs {
		get { return BeatEndTime(CurBeat) - PlayTime; }
	}

	public float BPM {
		get { return m_bpm * m_timeProvider.Speed; }
	}

	public float PlayTime {
		get { return m_timeProvider.PlayTime; }
	}
	
	public float NonAbsBeatPctOff {
		get {
			float timeOff = BeatPerfectTime(CurBeat) - m_timeProvider.PlayTime;
			float halfBeatLenSecs = BeatLenSecs / 2F;
			// Signed offset from the current beat's perfect moment, limited to -1..1: negative
			// before it, positive after. At 120 BPM, 1.2 s against a perfect 1.25 s gives 0.05 /
			// -0.25 = -0.2.
			return Mathf.Clamp(timeOff, -halfBeatLenSecs, halfBeatLenSecs) /-halfBeatLenSecs;
		}
	}

	public float BeatPctOff {
		get { return Mathf.Abs(NonAbsBeatPctOff); }
	}
}
