using System;

/// <summary>
/// Reports the result of one iteration of a move, averaged over its gestures.
/// </summary>
public class DLMoveItrScoreEventArgs : EventArgs {
	private string m_moveId;
	private int m_moveItr;
	private DLResult m_result;

	public DLMoveItrScoreEventArgs(DLMoveModel move, int moveItr, DLResult result) {
		m_moveId = move.MoveId;
		m_moveItr = moveItr;
		m_result = result;
	}

	public string MoveId { get { return m_moveId; } }
	public int MoveItr { get { return m_moveItr; } }
	public DLResult Result { get { return m_result; } }
}
