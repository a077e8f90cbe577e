using System.Collections.Generic;

/// <summary>
/// A single window of time in which a viewer should gesture. 
/// </summary>
public class DLMoveGestureTimeWindow {
  private int m_moveItr;
  private int[] m_gestureIxs;
  private DLTimeWindow m_timeWindow;
  private bool m_reverse;
  private bool m_windowAcceptsInput;

  /// <summary>
  /// Constructor for gesture time windows.
  /// </summary>
  /// <param name='ix'>Indices of the gestures in this window.</param>
  /// <param name='win'>Grid time window data.</param>
  /// <param name='moveItr'>Iteration of the move this window belongs to.</param>
  /// <param name='reverse'>Flag specifying a reverse dance.</param>
  /// <param name='windowAcceptsInput'>
  /// A flag defining whether the window
  ///  is taking accepting gestures. Note that in the case of blips at
  /// multiple parts of the beat, it is possible that multiple windows
  /// will be alive at the same time, though only one will accept input.
  /// </param>
  public DLMoveGestureTimeWindow(int[] ix,
                                 DLTimeWindow win,
                                 int moveItr,
                                 bool reverse,
                                 bool windowAcceptsInput) {
    m_gestureIxs = ix;
    m_timeWindow = win;
    m_moveItr = moveItr;
    m_reverse = reverse;
    m_windowAcceptsInput = windowAcceptsInput;
  }

  public static readonly IComparer<DLMoveGestureTimeWindow> SORT_BY_START_TIME 
    = new DLMoveGestureTimeWindowStartTimeSort();

  public bool Reverse {
    get { return m_reverse; }
  }

  public bool WindowAcceptsInput {
    get { return m_windowAcceptsInput; }
  }

  public int FirstGestureIx {
    get { 
      // Returns -1 when there are no indices, whether the array is null or empty.
      return (m_gestureIxs != null && m_gestureIxs.Length > 0) ? 
          m_gestureIxs[0] : -1; 
    }
  }

  public int[] GestureIxs {
    get { return m_gestureIxs; } 
  }
  
  public DLTimeWindow TimeWindow {
    get { return m_timeWindow; }
  }

  public int MoveItr {
    get { return m_moveItr; }
  }

  public override string ToString() {
    // Throws when GestureIxs is null or empty, unlike FirstGestureIx.
    return "DLMoveGestureTimeWindow[ixs=" + GestureIxs[0] 
        + ", win=" + TimeWindow
        + ", acceptsInput=" + WindowAcceptsInput 
        + ", InReverse=" + Reverse + "]";
  }
}

/// <summary>
/// Orders windows only by their inner DLTimeWindow, so it inherits that comparer's handling of
/// ties.
/// </summary>
public class DLMoveGestureTimeWindowStartTimeSort : IComparer<DLMoveGestureTimeWindow> {
    public int Compare(DLMoveGestureTimeWindow x, DLMoveGestureTimeWindow y) {
      return DLTimeWindow.SORT_BY_START_TIME.Compare(x.TimeWindow, y.TimeWindow);
    }
}
