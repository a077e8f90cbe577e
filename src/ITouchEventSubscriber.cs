/// <summary>
/// Receives touch events together with the sending touch area and the touch info.
/// </summary>
public interface ITouchEventSubscriber {
	void OnTouchEvent(TouchArea sender, TouchInfo info);
}
