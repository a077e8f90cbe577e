/*
 * Turns pointer events from a toolkit button into touch gestures for the move board. OnInput
 * creates a Gesture on a press while input is enabled, moves the current gesture on each drag, and
 * on a release, release-off or tap clears it and completes it. The gesture's own GestureComplete
 * fires before the area's GestureCompleted. Only one gesture is tracked: a new press replaces one
 * not yet released.
 */
using UnityEngine;

/// <summary>
/// The move board's touch area on top of a GUI toolkit control: a press on the control starts a
/// gesture, drags update it and the release completes it. Presses are ignored while input is
/// disabled.
/// </summary>
public class DLEZGestureInputArea : MonoBehaviour, DLGestureInputArea {
  public UIButton m_inputControl;

  private Gesture m_gesture;
  private int m_numGestures;

  public event DLGestureEventHandler GestureStarted;
  public event DLGestureEventHandler GestureCompleted;

  public bool InputEnabled { get; set; }

  private void Start() {
    // The input delegate is only hooked up here, so m_inputControl must be assigned before Start
    // runs.
    m_inputControl.SetInputDelegate(OnInput);
  }

  private void OnInput(ref POINTER_INFO ptr) {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && InputEnabled) {
      // Ids count up per area: "gesture-0", "gesture-1", and so on.
      m_gesture = new Gesture("gesture-" + (m_numGestures++), ptr.ray, ptr.devicePos);
      if (GestureStarted != null) {
        GestureStarted(this, new DLGestureEventArgs(m_gesture));
      }
    } else if (m_gesture != null && ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
      m_gesture.MoveTo(ptr.ray, ptr.devicePos);
    } else if (m_gesture != null && (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
        || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)) {
      // The field is cleared before any event fires, so drags and releases are ignored until the
      // next press.
      Gesture ended = m_gesture;
      m_gesture = null;
      ended.Complete();
      if (GestureCompleted != null) {
        GestureCompleted(this, new DLGestureEventArgs(ended));
      }
    }
  }

  /// <summary>
  /// One touch: a tap until it is dragged, then a swipe.
  /// </summary>
  private class Gesture : DLGesture {
    private string m_id;
    private Ray m_ray;
    private Vector3 m_curPos;
    private Vector3 m_deltaPos = Vector3.zero;
    private DLGestureType m_type = DLGestureType.TAP;

    public Gesture(string id, Ray ray, Vector3 pos) {
      m_id = id;
      m_ray = ray;
      m_curPos = pos;
    }

    public event DLGestureEventHandler GestureUpdated;
    public event DLGestureEventHandler GestureComplete;

    public string GestureId { get { return m_id; } }
    public DLGestureType GestureType { get { return m_type; } }
    public Vector3 CurrentPos { get { return m_curPos; } }
    public Vector3 DeltaPos { get { return m_deltaPos; } }

    public RaycastHit[] RaycastAll(int layerMask) {
      return Physics.RaycastAll(m_ray, Mathf.Infinity, layerMask);
    }

    public void MoveTo(Ray ray, Vector3 pos) {
      m_ray = ray;
      // DeltaPos is the change since the last position, e.g. from (10,20,0) to (13,24,0) it is
      // (3,4,0).
      m_deltaPos = pos - m_curPos;
      m_curPos = pos;
      // Any drag, even one of zero length, makes the gesture a swipe.
      m_type = DLGestureType.SWIPE;
      if (GestureUpdated != null) {
        GestureUpdated(this, new DLGestureEventArgs(this));
      }
    }

    public void Complete() {
      if (GestureComplete != null) {
        GestureComplete(this, new DLGestureEventArgs(this));
      }
    }
  }
}
