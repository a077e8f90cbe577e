/// <summary>
/// Input area raising gesture start and completion events, with switchable input.
/// </summary>
public interface DLGestureInputArea
{
    event DLGestureEventHandler GestureStarted;
    event DLGestureEventHandler GestureCompleted;

    bool InputEnabled { get; set; }
}
