/// <summary>
/// Binds a move's gesture to a perfect beat within one iteration of the move (0 is the move's
/// first beat) and a window length in beats.
/// </summary>
public class DLGestureBeatBinding {
	private int m_gestureIndex;
	private float m_perfectBeat;
	private float m_windowBeatLen;
	private bool m_reverse;

	public DLGestureBeatBinding(int gestureIndex, float perfectBeat, float windowBeatLen) {
		m_gestureIndex = gestureIndex;
		m_perfectBeat = perfectBeat;
		m_windowBeatLen = windowBeatLen;
	}

	public DLGestureBeatBinding InReverse(bool reverse) {
		m_reverse = reverse;
		return this;
	}

	public int GestureIndex { get { return m_gestureIndex; } }
	public float PerfectBeat { get { return m_perfectBeat; } }
	public float WindowBeatLen { get { return m_windowBeatLen; } }
	public bool Reverse { get { return m_reverse; } }
}
