using UnityEngine;

/// <summary>
/// A label on the dance board (move name, countdown) that pulses with the beat like the board's
/// grid.
/// </summary>
public class DLBeatText : SpriteText {
  public void SetText(string text) {
    Text = text;
  }

  /// <summary>
  /// pctOff runs from 0, on the beat, to 1, between beats.
  /// </summary>
  public void DisplayAtPctOff(float pctOff) {
    SetColor(DLFeedbackColors.TAP_NOW*(1.0f - pctOff) + DLFeedbackColors.DEFAULT*pctOff);
  }
}
