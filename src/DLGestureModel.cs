/// <summary>
/// Gesture model advanced by time and given a timing window around a perfect time, reporting
/// completion and offset fractions.
/// </summary>
public interface DLGestureModel : Model
{
    void UpdateForTime(float time);

    void SetGestureWindow(float perfectTime, float windowLen,
        int moveItr, bool windowAcceptsInput);

    float CurPctComplete { get; }
    float CurPctOff { get; }
    bool IsAcceptingInput { get; }
    DLGestureType GestureType { get; }
}
