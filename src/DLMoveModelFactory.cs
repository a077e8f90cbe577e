/// <summary>
/// Factory building a move model from its move ID.
/// </summary>
public interface DLMoveModelFactory
{
	DLMoveModel NewInstanceOfMove(string moveId);
}
