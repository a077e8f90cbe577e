using System.Collections.Generic;

/// <summary>
/// Repeats a move's beat bindings once per move iteration and lays them out as gesture time
/// windows, sorted by start time. Iterations fitting in the on-deck beats before the move are laid
/// out too, for display only: their windows accept no input.
/// </summary>
public class DLMoveGestureGenerator {
	private int m_moveBeatLen;
	private List<DLGestureBeatBinding> m_bindings = new List<DLGestureBeatBinding>();

	public DLMoveGestureGenerator(int moveBeatLen) {
		m_moveBeatLen = moveBeatLen;
	}

	public void Add(DLGestureBeatBinding binding) {
		m_bindings.Add(binding);
	}

	/// <summary>
	/// Iteration i (from 0) starts on beat moveStartsOnBeat + i * moveBeatLen; on-deck iterations
	/// are numbered -1, -2, ... back from the move's start.
	/// </summary>
	public List<DLMoveGestureTimeWindow> GenerateTimeline(int moveStartsOnBeat, int moveOnDeckBeats,
			int moveActiveBeats, DLBeatTimeModel beatTime) {
		List<DLMoveGestureTimeWindow> timeline = new List<DLMoveGestureTimeWindow>();
		int firstItr = -(moveOnDeckBeats / m_moveBeatLen);
		int numItrs = moveActiveBeats / m_moveBeatLen;
		for (int itr = firstItr; itr < numItrs; itr++) {
			int itrStartBeat = moveStartsOnBeat + itr * m_moveBeatLen;
			foreach (DLGestureBeatBinding b in m_bindings) {
				DLTimeWindow win = new DLTimeWindow().SetTimeWindow(
						beatTime.BeatPerfectTime(itrStartBeat + b.PerfectBeat),
						b.WindowBeatLen * beatTime.BeatLenSecs);
				timeline.Add(new DLMoveGestureTimeWindow(new int[] { b.GestureIndex }, win, itr,
						b.Reverse, itr >= 0));
			}
		}
		timeline.Sort(DLMoveGestureTimeWindow.SORT_BY_START_TIME);
		return timeline;
	}
}
