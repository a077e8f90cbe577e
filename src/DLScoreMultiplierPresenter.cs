/*
 * Shows the score multiplier as "xN" and hides it while the multiplier is 1 or less. Both
 * multiplier and score changes restart a half-second punch: immediately for the score, after a 1 s
 * delay for the multiplier. Each event stops the running punch first. InitWith stores the gameplay
 * model before GoWith, since Bind subscribes to its score model.
 */
using System.Collections;
using UnityEngine;
using System;

public class DLScoreMultiplierPresenter : 
		MBGenericViewComponentPresenter<DLScoreMultiplierModel, DLScoreMultiplierView> {

	private DLGamePlayModel m_gamePlayModel;

	public DLScoreMultiplierPresenter() : base() {}
		
	public void InitWith(DLGamePlayModel gpModel, DLScoreMultiplierModel model) {
		m_gamePlayModel = gpModel;
		GoWith(model);
	}
	
	public override void Bind() {
		Model.ScoreMultiplierUpdated += OnScoreMultiplierUpdated;
		Model.WasReset += OnWasReset;
		m_gamePlayModel.ScoreModel.ScoreUpdated += OnScoreUpdated;
	}
	
	public override void Go() {
		DisplayOrHide();
	}
	
	public override void Unbind() {
		StopAllCoroutines();
		Model.ScoreMultiplierUpdated -= OnScoreMultiplierUpdated;
		Model.WasReset -= OnWasReset;
		m_gamePlayModel.ScoreModel.ScoreUpdated -= OnScoreUpdated;
	}

	public void Hide(bool tf) {
		m_view.ScoreMultiplierLabel.Hide(tf);
	}
	
	private void OnScoreMultiplierUpdated(
			object sender, ValueUpdatedEventArgs<int> args) 
	{
		StopAllCoroutines();
		StartCoroutine(PunchMultiplier(0.5F, 1F, args.DeltaVal < 0));
	}

	private void OnScoreUpdated(object sender, ValueUpdatedEventArgs<int> args) {
		StopAllCoroutines();
		StartCoroutine(PunchMultiplier(0.5F, 0F, args.DeltaVal < 0));
	}

	private void OnWasReset(object sender, EventArgs args)  {
		StopAllCoroutines();
		DisplayOrHide();
	}

	private IEnumerator PunchMultiplier(float dur, float delay, bool fail) {
		if (delay > 0F) {
			yield return new WaitForSeconds(delay);
		}
		
		float endTime = Time.time + dur;
		
		// The label is shown during the punch even when the multiplier is 1; DisplayOrHide at the
		// end decides visibility.
		m_view.ScoreMultiplierLabel.Hide(false);
		FormatValue();
		
		while (endTime > Time.time) {
			
			float pct = 1F - Mathf.Clamp((endTime - Time.time) / dur, 0F, 1F);
			
			// Rises from 0 to 1 at the midpoint, then falls back: at pct 0.25 it is 0.5, giving a
			// scale of about 1.17 and a color halfway to the perfect color.
			float pctOff = 2F * (pct < 0.5F ? pct : 1F - pct);
			
			m_view.ScoreMultiplierLabel.transform.localScale = 
					Vector3.one + (Vector3.one / 3F * pctOff);
			
			Color c = Color.white * (1F - pctOff) + DLFeedbackColors.PERFECT * pctOff;
			m_view.ScoreMultiplierLabel.SetColor(c);

			yield return new WaitForEndOfFrame();
		}
		
		// DisplayOrHide below then sets the final "xN" text or hides the label.
		m_view.ScoreMultiplierLabel.Text = Model.ScoreMultiplier.ToString();
		m_view.ScoreMultiplierLabel.transform.localScale = Vector3.one;
		
		DisplayOrHide();
	}

	private void FormatValue() {
		m_view.ScoreMultiplierLabel.Text = "x" + Model.ScoreMultiplier.ToString();
	}

	private void DisplayOrHide() {
		int scoreMultiplier = Model.ScoreMultiplier;
		if (scoreMultiplier > 1) {
			m_view.ScoreMultiplierLabel.Hide(false);
			FormatValue();
		} else {
			m_view.ScoreMultiplierLabel.Hide(true);
		}
	}
}
