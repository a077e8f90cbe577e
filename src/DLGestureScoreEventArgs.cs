/*
 * An event payload for one scored gesture, carrying the move model, gesture id, move iteration and
 * result; all values are set in the constructor and only read afterwards.
 */
using System;

public class DLGestureScoreEventArgs : EventArgs
{
    private DLResult  m_result;
    private DLMoveModel m_moveModel;
    private int       m_gestureId;
    private int       m_moveItr;

    public DLGestureScoreEventArgs(DLMoveModel moveModel, int gestureId, int moveItr, DLResult result)
    {
        m_moveModel = moveModel;
        m_gestureId = gestureId;
        m_moveItr   = moveItr;
        m_result    = result;
    }

    public DLResult Result
    {
        get { return m_result; }
    }

    public DLMoveModel MoveModel
    {
        get { return m_moveModel; }
    }

    public int GestureId
    {
        get { return m_gestureId; }
    }

    public int MoveItr
    {
        get { return m_moveItr; }
    }
}
