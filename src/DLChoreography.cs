/// <summary>
/// Choreography contract addressing moves by reference per level: it finds the active and on-deck
/// moves at a time, and replaces or clears moves.
/// </summary>
public interface DLChoreography
{
	DLMoveModel NewKickItUpMoveForLevel(int level);
	void ReplaceBeats(int level, DLMoveModel newMove, int onDeckStartBeat);
	void ActiveAndOnDeckMovesAt(float time, int level, out DLMoveRef activeMove, out DLMoveRef onDeckMove);
    DLMoveModel GetMove(DLMoveRef moveRef);
	void ClearMove(DLMoveRef moveRef);
	void InitAll();
}
