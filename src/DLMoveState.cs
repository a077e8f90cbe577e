/// <summary>
/// Move lifecycle states: inactive, on deck, on-deck countdown, active.
/// </summary>
public enum DLMoveState 
{
	INACTIVE, ON_DECK, ON_DECK_COUNTDOWN, ACTIVE
}
