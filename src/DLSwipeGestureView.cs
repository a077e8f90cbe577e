using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A view for a swipe gesture: arrows from a sprite pool, laid along the swipe spine about
/// ArrowSpacing apart.
/// </summary>
public class DLSwipeGestureView : MBView, DLGestureView {
  private SpritePool m_arrowFactory;
  private PoolableSprite[] m_arrows;

  public float ArrowSpacing { get; set; }
  public Transform[] SwipeSpine { get; set; }

  public override Presenter Presenter {
    get {
      Presenter p = base.Presenter;
      if (p == null) {
        p = m_presenter = gameObject.AddComponent<DLSwipeGesturePresenter>();
      }
      return p;
    }
  }

  public DLGesturePresenter GesturePresenter {
    get { return Presenter as DLGesturePresenter; }
  }

  /// <summary>
  /// Null until an arrow factory and a spine have been set.
  /// </summary>
  public PoolableSprite[] Arrows {
    get {
      InitGestureView();
      return m_arrows;
    }
  }

  public void SetArrowFactory(SpritePool s) {
    m_arrowFactory = s;
  }

  private void Update() {
    InitGestureView();
  }

  public void InitGestureView() {
    if (m_arrows == null && m_arrowFactory != null && SwipeSpine != null) {
      List<PoolableSprite> arrows = new List<PoolableSprite>();
      foreach (Vector3 p in ArrowPoints()) {
        PoolableSprite arrow = m_arrowFactory.GetInstance();
        arrow.transform.parent = transform;
        arrow.transform.localPosition = p;
        arrow.transform.localScale = Vector3.one;
        arrows.Add(arrow);
      }
      m_arrows = arrows.ToArray();
    }
  }

  /// <summary>
  /// Each spine segment is split into steps of about ArrowSpacing, at least one; the spine's last
  /// point ends the list.
  /// </summary>
  private List<Vector3> ArrowPoints() {
    List<Vector3> points = new List<Vector3>();
    for (int i = 0; i + 1 < SwipeSpine.Length; i++) {
      Vector3 from = SwipeSpine[i].localPosition;
      Vector3 to = SwipeSpine[i + 1].localPosition;
      int steps = Mathf.Max(1, Mathf.RoundToInt((to - from).magnitude / ArrowSpacing));
      for (int j = 0; j < steps; j++) {
        points.Add(Vector3.Lerp(from, to, j / (float) steps));
      }
    }
    if (SwipeSpine.Length > 0) {
      points.Add(SwipeSpine[SwipeSpine.Length - 1].localPosition);
    }
    return points;
  }

  public void DeleteGestureView() {
    if (m_arrows != null) {
      foreach (PoolableSprite arrow in m_arrows) {
        arrow.Delete();
      }
      m_arrows = null;
    }
  }
}
