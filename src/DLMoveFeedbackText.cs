using System.Collections;
using UnityEngine;

/// <summary>
/// Floating text shown when a move scores (its points, its result); it rises along Dir and fades
/// out over a second, then goes back to its pool.
/// </summary>
public class DLMoveFeedbackText : PoolableSpriteText {
  public Vector3 Dir { get; set; }

  public void SetText(string text) {
    Text = text;
  }

  public void RiseAndFade() {
    StartCoroutine(DoRiseAndFade());
  }

  private IEnumerator DoRiseAndFade() {
    for (float t = 0.0f; t < 1.0f; t += Time.deltaTime) {
      transform.position += Dir * Time.deltaTime;
      SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f - t));
      yield return new WaitForEndOfFrame();
    }
    Delete();
  }
}
