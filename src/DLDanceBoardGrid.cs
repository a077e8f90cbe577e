using UnityEngine;

/// <summary>
/// Defines the body part display of the move's dance board.
/// </summary>
public class DLDanceBoardGrid : MonoBehaviour {
  
  public PackedSprite[] m_gridSprites;
  private Color m_offColor = DLFeedbackColors.DEFAULT;
  private Color m_onColor = DLFeedbackColors.TAP_NOW;
  
  /// <summary>
  /// pctOff runs from 0, fully on, to 1, fully off. It is not clamped here, so values outside that
  /// range push the colour past both ends.
  /// </summary>
  public void DisplayAtPctOff(float pctOff) {
    // display grid color
    Color c = m_onColor*(1.0f - pctOff) + m_offColor*pctOff;
    foreach (PackedSprite s in m_gridSprites) {
      s.SetColor(c);
    }
    
  }
}
