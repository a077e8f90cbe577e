using System;

/// <summary>
/// Carries the touch gesture that an input area started, updated or completed.
/// </summary>
public class DLGestureEventArgs : EventArgs {
	private DLGesture m_gesture;

	public DLGestureEventArgs(DLGesture gesture) {
		m_gesture = gesture;
	}

	public DLGesture Gesture {
		get { return m_gesture; }
	}
}
