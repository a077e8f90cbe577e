/// <summary>
/// Callback receiving the result for one gesture within a move iteration.
/// </summary>
public delegate void DLGestureResultHandlerDelegate(int gestureId, int moveItr, DLResult result);
