using System;
using UnityEngine;

/// <summary>
/// A model for a single swipe gesture along a path of points. A swipe counts once it heads from
/// EvalFrom towards EvalTo, and is timed like a tap at that moment; the result is handed on when
/// the input completes or the window expires.
/// </summary>
public class DLDefaultSwipeGestureModel : Model, DLSwipeGestureModel {
  private int m_gestureId;
  private int m_moveItr;
  private DLMoveModel m_moveModel;
  private bool m_acceptingInput;
  private float m_resultPctOff = 1.0f;
  private float m_workingResultPctOff = 1.0f;
  private Vector3[] m_swipePoints;
  private DLTimeWindow m_timeWindow = new DLTimeWindow();
  private DLGestureResultHandlerDelegate m_resultHandler;
  private DLGestureScoreModifier m_scoreModifier = ClampedPctOff;

  public DLDefaultSwipeGestureModel(int gestureId, DLDataDrivenMoveModel move) {
    m_gestureId = gestureId;
    m_moveModel = move;
    m_resultHandler = move.HandleGestureScore;
  }

  public event EventHandler GestureEnded;

  /// <summary>
  /// The tap's default: offsets of 0.19 or less count as perfect.
  /// </summary>
  private static float ClampedPctOff(float realPctOff) {
    return Mathf.Clamp(realPctOff - 0.19f, 0.0f, 1.0f);
  }

  public DLGestureType GestureType {
    get { return DLGestureType.SWIPE; }
  }

  public bool IsInReverse { get; set; }

  public bool IsScoring {
    get { return m_moveModel.MoveState == DLMoveState.ACTIVE; }
  }

  public bool IsAcceptingInput {
    get { return m_acceptingInput; }
  }

  public DLTimeWindow.State CurState {
    get { return m_timeWindow.CurState; }
  }

  public float CurPctOff {
    get { return m_timeWindow.PctOff; }
  }

  public float CurPctComplete {
    get { return m_timeWindow.PctComplete; }
  }

  public float TimeSinceStart {
    get { return m_timeWindow.TimeSinceStart; }
  }

  public DLResult Result {
    get { return new DLResult(m_resultPctOff, m_scoreModifier(m_resultPctOff)); }
  }

  public DLResult WorkingResult {
    get { return new DLResult(m_workingResultPctOff, m_scoreModifier(m_workingResultPctOff)); }
  }

  public Vector3 EvalFrom {
    get { return IsInReverse ? m_swipePoints[m_swipePoints.Length - 1] : m_swipePoints[0]; }
  }

  public Vector3 EvalTo {
    get { return IsInReverse ? m_swipePoints[0] : m_swipePoints[m_swipePoints.Length - 1]; }
  }

  public void SetResultHandler(DLGestureResultHandlerDelegate d) {
    m_resultHandler = d;
  }

  public DLSwipeGestureModel SetGestureScoreModifier(DLGestureScoreModifier modifier) {
    m_scoreModifier = modifier;
    return this;
  }

  public void SetEquidistantSwipePoints(Vector3[] swipe) {
    m_swipePoints = swipe;
  }

  /// <summary>
  /// Only the first swipe heading the right way in a window is timed.
  /// </summary>
  public void ApplySwipe(Vector3 swipe) {
    Vector3 dir = EvalTo - EvalFrom;
    if (m_acceptingInput && m_workingResultPctOff == 1.0f
        && swipe.x * dir.x + swipe.y * dir.y + swipe.z * dir.z > 0.0f) {
      m_workingResultPctOff = CurPctOff;
    }
  }

  public void InputComplete() {
    if (m_acceptingInput) {
      EndGesture(true);
    }
  }

  public void SetGestureWindow(float perfectTime, float windowLen, int moveItr, bool windowAcceptsInput) {
    m_timeWindow.SetTimeWindow(perfectTime, windowLen);
    m_acceptingInput = windowAcceptsInput;
    m_moveItr = moveItr;
  }

  public void UpdateForTime(float time) {
    DLTimeWindow.State state = m_timeWindow.UpdateTime(time);
    if (m_acceptingInput && state == DLTimeWindow.State.AFTER) {
      EndGesture(IsScoring);
    }
  }

  private void EndGesture(bool setResult) {
    if (setResult) {
      m_resultPctOff = m_workingResultPctOff;
    }
    m_workingResultPctOff = 1.0f;
    m_acceptingInput = false;
    if (GestureEnded != null) {
      GestureEnded(this, EventArgs.Empty);
    }
    if (setResult) {
      m_resultHandler(m_gestureId, m_moveItr, Result);
    }
  }
}
