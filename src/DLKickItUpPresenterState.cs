/// <summary>
/// Contract for a presenter state with enter, update and exit hooks.
/// </summary>
public interface DLKickItUpPresenterState
{
    void EnterState();
    void UpdateForTime();
    void ExitState();
}
