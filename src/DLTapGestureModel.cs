using System;

/// <summary>
/// A model for a single tap gesture.
/// </summary>
public class DLTapGestureModel : Model, DLGestureModel {
  private int m_moveItr;
  private DLMoveModel m_moveModel;
  /// <summary>
  /// Starts at 1.0, the worst offset, so a tap that never scores reports the largest miss.
  /// </summary>
  private float m_resultPctOff = 1.0f;
  private float m_workingResultPctOff = 1.0f;
  private bool m_acceptingInput;
  private int m_gestureId;
  private DLTimeWindow m_timeWindow = new DLTimeWindow(); 

  public DLTapGestureModel(int gestureId, DLMoveModel moveModel) {
    m_moveModel = moveModel;
    m_gestureId = gestureId;
  }

  // sent when the tap ends, either tapped or when its window expires.
  public event EventHandler TapEnded;

  public DLGestureType GestureType {
    get { return DLGestureType.TAP; }
  }

  /// <returns><c>true</c> iff this gestureModel is in its active state.</returns>
  public bool IsScoring {
    get { return MoveState == DLMoveState.ACTIVE; }
  }

  public bool IsAcceptingInput {
    get { return m_acceptingInput; }
  }

  public DLMoveState MoveState {
    get { return m_moveModel.MoveState; }
  }

  public DLTimeWindow.State TapState {
    get { return m_timeWindow.CurState; }
  }

  public DLResult Result {
    get {
      // Example: an offset of 0.5 gives a second value of 0.31. Any offset of 0.19 or less clamps
      // to 0.
      float pctOff = ResultPctOff;
      return new DLResult(pctOff,
                          UnityEngine.Mathf.Clamp(pctOff - 0.19f, 0.0f, 1.0f));
    }
  }

  public float ResultPctOff {
    get { return m_resultPctOff; }
  }
  
  /// <summary>
  /// Possibly scores the tap gesture.
  /// </summary>
  public void TappedNow() {
    if (IsAcceptingInput) {
      // The offset is sampled at the moment of the tap and only becomes the result inside EndTap.
      m_workingResultPctOff = CurPctOff;
      EndTap(true);
    }
  }

  public float CurPctOff {
    get { return m_timeWindow.PctOff; }
  }

  public float CurPctComplete {
    get { return m_timeWindow.PctComplete; }
  }

  public void SetGestureWindow(float perfectTime,
                               float windowLen,
                               int moveItr,
                               bool windowAcceptsInput) {
    m_timeWindow.SetTimeWindow(perfectTime, windowLen);
    m_acceptingInput = windowAcceptsInput;
    m_moveItr = moveItr;
  }

  /// <summary>
  /// Updates this tap at the specified current time.
  /// </summary>
  /// <param name='time'>
  /// A time measure corresponding to the value returned by Time.time
  /// </param>
  public void UpdateForTime(float time) {
    DLTimeWindow.State state = m_timeWindow.UpdateTime(time);
    // A window that expires untapped ends the tap once. It scores the 1.0 default only while the
    // move is active.
    if (m_acceptingInput && state == DLTimeWindow.State.AFTER) {
      EndTap(MoveState == DLMoveState.ACTIVE);
    }
  }

  /// <summary>
  /// Input is closed before TapEnded fires, so a handler that taps again cannot score twice. The
  /// move is told last, after listeners saw the final result.
  /// </summary>
  private void EndTap(bool setResult) {
    if (setResult) {
      m_resultPctOff = m_workingResultPctOff;
      // Reset so a later expiry of the same window cannot reuse this tap's offset.
      m_workingResultPctOff = 1.0f;
    }
    m_acceptingInput = false;
    if (TapEnded != null) {
      TapEnded(this, EventArgs.Empty);
    }

    if (setResult) {
      m_moveModel.HandleGestureScore(m_gestureId, m_moveItr, Result);
    }
  }
}
