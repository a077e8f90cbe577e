using System;
using UnityEngine;

/// <summary>
/// Presenter/controller for a swipe gesture: hands the view's arrow path to the model, passes
/// drags over the arrows on as swipes, and colours the arrows like a tap.
/// </summary>
public class DLSwipeGesturePresenter : MBGenericViewComponentPresenter<DLSwipeGestureModel, DLSwipeGestureView>,
                               DLGesturePresenter {
  public int GestureLayer { get; set; }
  private Color m_baseColor = DLFeedbackColors.DEFAULT;
  private bool m_hasColliders;

  public DLGestureModel GestureModel {
    get { return Model; }
  }

  public override void Bind() {
    Model.GestureEnded += OnGestureEnded;
  }

  public override void Go() {
    PoolableSprite[] arrows = m_view.Arrows;
    Vector3[] points = new Vector3[arrows.Length];
    for (int i = 0; i < arrows.Length; i++) {
      points[i] = arrows[i].transform.localPosition;
    }
    Model.SetEquidistantSwipePoints(points);
    UpdateColliders(arrows);
    SetDefaultColor();
  }

  public override void Unbind() {
    Model.GestureEnded -= OnGestureEnded;
  }

  /// <summary>
  /// Arrows are brightest at the window's perfect time, as a tap is.
  /// </summary>
  public void UpdateDisplay() {
    float pctOff = Mathf.Abs(0.5f - Mathf.Clamp(Model.CurPctComplete, 0.0f, 1.0f)) * 2.0f;
    Color c = DLFeedbackColors.TAP_NOW*(1.0f - pctOff) + m_baseColor*pctOff;
    foreach (PoolableSprite arrow in m_view.Arrows) {
      arrow.SetColor(c);
    }
  }

  private void OnGestureEnded(object sender, EventArgs args) {
    if (Model.IsScoring) {
      SetBaseColor(DLGesturePresenterUtil.GestureColorFor(Model.Result.ResultType));
    }
  }

  public void OnGestureInput(DLGesture gesture) {
    if (Model.IsAcceptingInput) {
      Model.ApplySwipe(gesture.DeltaPos);
    }
  }

  public void SetDefaultColor() {
    m_baseColor = DLFeedbackColors.DEFAULT;
  }

  public void SetBaseColor(Color c) {
    m_baseColor = c;
  }

  /// <summary>
  /// One collider per arrow on the gesture layer, so a drag over any arrow reaches this presenter.
  /// </summary>
  private void UpdateColliders(PoolableSprite[] arrows) {
    if (!m_hasColliders) {
      foreach (PoolableSprite arrow in arrows) {
        GameObject go = new GameObject(name + "-collider");
        go.transform.parent = transform;
        go.transform.localPosition = arrow.transform.localPosition;
        go.layer = GestureLayer;
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = new Vector3(arrow.width, arrow.height, 1);
      }
      m_hasColliders = true;
    }
  }
}
