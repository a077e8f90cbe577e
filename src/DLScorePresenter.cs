/*
 * Shows the points. Each ScoreUpdated stops any running tally and counts up or down from the
 * previous value to the new one over half a second. The label pulses in size and flashes the
 * perfect color on a gain and the fail color otherwise. It finishes on the model's current points.
 */
using System.Collections;
using UnityEngine;

public class DLScorePresenter : MBGenericViewComponentPresenter<DLScoreModel, DLScoreView> {
	
	public DLScorePresenter() : base() {}
	
	public override void Bind() {
		Model.ScoreUpdated += OnScoreUpdated;
	}
	
	public override void Go() {
		m_view.ScoreLabel.Text = Model.Points.ToString();
	}
	
	public override void Unbind() {
		StopAllCoroutines();
		Model.ScoreUpdated -= OnScoreUpdated;
	}

	public void Hide(bool tf) {
		m_view.ScoreLabel.Hide(tf);
	}

	private void OnScoreUpdated(object sender, ValueUpdatedEventArgs<int> args) {
		StopAllCoroutines();
		StartCoroutine(TallyPoints(args.BeforeVal, args.BeforeVal + args.DeltaVal, 0.5F));
	}
	
	private IEnumerator TallyPoints(int fromScore, int toScore, float dur) {
		float endTime = Time.time + dur;
		
		// A zero delta also takes the fail color.
		Color baseColor = toScore > fromScore ? DLFeedbackColors.PERFECT : DLFeedbackColors.FAIL;
		
		while (endTime > Time.time) {
			
			float pct = 1F - Mathf.Clamp((endTime - Time.time) / dur, 0F, 1F);
			// Floored interpolation: going from 100 to 150, pct 0.5 shows 125.
			int curScore = Mathf.FloorToInt(Mathf.Lerp(fromScore, toScore, pct));
			m_view.ScoreLabel.Text = curScore.ToString();
			
			// Scale and color peak at the midpoint, with the scale reaching 4/3.
			float pctOff = 2F * (pct < 0.5F ? pct : 1F - pct);
			m_view.ScoreLabel.transform.localScale = Vector3.one + (Vector3.one / 3F * pctOff);
			
			Color c = Color.white * (1F - pctOff) + baseColor * pctOff;
			m_view.ScoreLabel.SetColor(c);
			
			yield return new WaitForEndOfFrame();
		}
		
		// Reads the model rather than toScore, so the label ends on the stored points.
		m_view.ScoreLabel.Text = Model.Points.ToString();
		m_view.ScoreLabel.transform.localScale = Vector3.one;
	}
}
