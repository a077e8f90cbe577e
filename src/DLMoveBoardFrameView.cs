using UnityEngine;

/// <summary>
/// Defines a frame which owns all elements needed to display, play, and tap out
/// a move in the dance board.
/// </summary>
public class DLMoveBoardFrameView : ActivatableView {

  /// <summary>
  /// Public fields are meant to be assigned in the inspector. The getters return them unchanged.
  /// </summary>
  public DLEZGestureInputArea m_gestureInputArea;
  public DLDanceBoardGrid m_danceBoardGrid;
  public DLBeatText m_moveLabel;
  public DLBeatText m_countdownLabel;

  public DLGestureInputArea GestureInputArea {
    get { return m_gestureInputArea; }
  }

  public DLDanceBoardGrid DanceBoardGrid {
    get { return m_danceBoardGrid; }
  }

  public DLBeatText MoveLabel {
    get { return m_moveLabel; }
  }
  
  public DLBeatText CountdownLabel {
    get { return m_countdownLabel; }
  }
}

/// <summary>
/// Pools frame views so frames are reused rather than created for each move.
/// </summary>
public class DLMoveBoardFrameViewFactory 
    : GenericObjectPoolComponent<DLMoveBoardFrameView> {
}
