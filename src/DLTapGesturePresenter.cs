/*
 * Drives a tap gesture's sprite from its model. Bind subscribes to the model's TapEnded event and
 * Unbind removes that handler, so the two calls must pair up. Go builds the collider once and
 * resets the base color. UpdateDisplay paints the sprite from the model's window progress. Input
 * reaches the model through OnGestureInput only while the model accepts it, and when the tap ends
 * with the move active, the base color becomes the feedback color for the result.
 */
using System;
using UnityEngine;

/// <summary>
/// Presenter/controller for a tap gesture.
/// </summary>
public class DLTapGesturePresenter : MBGenericViewComponentPresenter<DLTapGestureModel, DLTapGestureView>, 
                               DLGesturePresenter {
  // public API:  
  public int GestureLayer { get; set; }
  private static Vector3 MIN_SCALE = Vector3.one * 0.5f;
  /// <summary>
  /// Half a unit on each axis, so the sprite scales from full size at the perfect moment down to
  /// half size at the edges of the window.
  /// </summary>
  private static Vector3 SCALE_RANGE = Vector3.one - MIN_SCALE;
  private DLGamePlayModel m_gamePlayModel;
  private Color m_baseColor = DLFeedbackColors.DEFAULT;

  private Collider m_collider;

  public DLGestureModel GestureModel {
    get { return Model; }
  }

  public override void Bind() {
    Model.TapEnded += this.OnTapEnded;
  }

  public override void Go() {
    UpdateCollider();
    SetDefaultColor();
  }

  public override void Unbind() {
    Model.TapEnded -= this.OnTapEnded;
  }

  public void UpdateDisplay() {
    DisplayAtPct(Model.CurPctComplete, BeatPctOff);
  }

  private void OnTapEnded(object sender, EventArgs args) {
    if (Model.IsScoring) {
      DLResult result = Model.Result;
      if (result != null) {
        SetBaseColor(DLGesturePresenterUtil.GestureColorFor(result.ResultType));
      }
    }
  }

  public void OnGestureInput(DLGesture gesture) {
    if (Model.IsAcceptingInput) {
      Model.TappedNow();
      m_view.TapSprite.PlayAnim(0);
    }
  }

  private float BeatPctOff {
    get { 
      // Fetched from the ServiceLocator on first use and then cached.
      if (m_gamePlayModel == null) {
        m_gamePlayModel = ServiceLocator.Get.GetService<DLGamePlayModel>();
      }
      return m_gamePlayModel.BeatPctOff; 
    }
  }

  public void DisplayAtPct(float pct, float beatPctOff) {
    // Distance from the middle of the window, from 0 to 1: pct 0.5 gives 0, pct 0.25 gives 0.5,
    // and pct 0 or 1 gives 1. At 0.5 the color is half TAP_NOW and half base color, and the scale
    // is 1 - 0.5*0.5 = 0.75.
    float pctOff = Mathf.Abs(0.5f - Mathf.Clamp(pct, 0.0f, 1.0f)) * 2.0f;
    Color c = DLFeedbackColors.TAP_NOW*(1.0f - pctOff) + m_baseColor*pctOff;
    m_view.TapSprite.SetColor(c);
    // Scale is left alone while the tap animation plays.
    if (!m_view.TapSprite.IsAnimating()) {
      m_view.TapSprite.transform.localScale = Vector3.one - SCALE_RANGE*pctOff;
    }
  }

  public void SetDefaultColor() {
    m_baseColor = DLFeedbackColors.DEFAULT;
  }

  public void SetBaseColor(Color c) {
    m_baseColor = c;
  }

  private void UpdateCollider() {
    // create a collider for this gesture:
    if (m_collider == null) {
      // Built only once, so set GestureLayer before Go. The box matches the sprite's width and
      // height.
      GameObject go = new GameObject();
      go.transform.parent = transform;
      go.transform.localPosition = Vector3.zero;
      go.transform.localScale = transform.localScale;
      go.name = name + "-collider"; 
      go.layer = GestureLayer;
      BoxCollider c = go.AddComponent<BoxCollider>();
      c.size = new Vector3(
          m_view.TapSprite.width, m_view.TapSprite.height, 1);
      m_collider = c;
    }
  }
}
