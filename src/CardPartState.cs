/// <summary>
/// States a card part can show: idle, highlighted, complete or failed.
/// </summary>
public enum CardPartState
{
    Idle = 0,
    Highlight = 1,
    Complete = 2,
    Fail = 3,
}
