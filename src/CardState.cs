/// <summary>
/// Overall card state: idle, complete or failed, valued 0 to 2.
/// </summary>
public enum CardState
{
    Idle = 0,
    Complete = 1,
    Fail = 2,
}
