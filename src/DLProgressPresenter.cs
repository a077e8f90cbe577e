/*
 * Animates a progress bar from a DLProgressModel. Bind subscribes to ProgressUpdated and WasReset;
 * each update runs a half-second tween from the old fraction toward old plus delta, then snaps to
 * the model's Progress. Go and WasReset set the value directly, without a tween.
 */
using UnityEngine;
using System.Collections;

public class DLProgressPresenter : MBGenericViewComponentPresenter<DLProgressModel, DLProgressView> {
	public DLProgressPresenter() { }
	
	public override void Bind() {
		Model.ProgressUpdated += OnProgressUpdated;
		Model.WasReset += OnWasReset;
	}
	
	public override void Go() {
		Hide(false);
		m_view.ProgressBar.Value = Model.Progress;
	}
	
	public override void Unbind() {
		StopAllCoroutines();
		
		Model.ProgressUpdated -= OnProgressUpdated;
		Model.WasReset -= OnWasReset;
	}
	
	public void Hide(bool tf) {
		m_view.ProgressBar.Hide(tf);
	}

	
	private void OnWasReset(object sender, System.EventArgs args) {
		m_view.ProgressBar.Value = Model.Progress;
	}
	
	// Event Handlers:
	private void OnProgressUpdated(object sender, ValueUpdatedEventArgs<float> args) {
		// A running tween is dropped so the new one starts from the event's old value.
		StopAllCoroutines();
		// E.g. BeforeVal 0.24 and DeltaVal 0.08 tween the bar from 0.24 to 0.32.
		StartCoroutine(UpdateProgress(args.BeforeVal, args.BeforeVal + args.DeltaVal, 0.5f));
	}
	
	private IEnumerator UpdateProgress(float fromPct, float toPct, float dur) {
	
		float endTime = Time.time + dur;
		while(endTime > Time.time) {
			float pct = 1.0f - Mathf.Clamp((endTime - Time.time) / dur, 0.0f, 1.0f);
			
			float curPct = Mathf.Lerp(fromPct, toPct, pct);
			m_view.ProgressBar.Value = curPct;
			yield return new WaitForEndOfFrame();
		}
		
		// The final snap matches the bar to the model exactly, whatever the last frame's
		// interpolated value was.
		m_view.ProgressBar.Value = Model.Progress;
	}
}
