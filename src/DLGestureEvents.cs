/// <summary>
/// Handler delegates for gesture events and gesture score events.
/// </summary>
public delegate void DLGestureEventHandler(object sender, DLGestureEventArgs args);

public delegate void DLGestureScoreEventHandler(object sender, DLGestureScoreEventArgs args);
