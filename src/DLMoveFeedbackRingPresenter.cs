/*
 * Shows one ring sprite per added result, colored by its result type, with at most eight at once.
 * Rings are removed three quarters of a beat after the model is cleared, or immediately on unbind.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DLMoveFeedbackRingPresenter : MBGenericViewComponentPresenter<
		DLMoveFeedbackRingModel, DLMoveFeedbackRingView> {
	
	private List<PackedSprite> m_rings = new List<PackedSprite>();
	
	public DLMoveFeedbackRingPresenter() : base() {}
	
	public override void Bind() {
		Model.RingAdded += OnRingAdded;
		Model.RingsCleared += OnRingsCleared;
	}
	
	public override void Go() {
		
	}
	
	public override void Unbind() {
		Model.RingAdded -= OnRingAdded;
		Model.RingsCleared -= OnRingsCleared;
		ClearRings();
	}
	
	private void OnRingAdded(object sender, EventArgs args) {
		DLResult score = Model.LastRingScore;
		if (score != null && m_rings.Count < 8) {
			PackedSprite ring = m_view.NewMoveFeedbackRing();
			// Scale grows with the model's ring count: the first ring is 0.5, the second 0.8, the
			// third 1.1.
			ring.transform.localScale = (
					Vector3.one / 2F +
					Vector3.one * 0.3F * (Model.NumRings - 1));
			Color resultColor = DLGesturePresenterUtil.GestureColorFor(score.ResultType);
			ring.SetColor(resultColor);
			m_rings.Add(ring);
		}
	}
	
	private void OnRingsCleared(object sender, EventArgs args) {
		// Beat length comes from the gameplay model found through the service locator.
		StartCoroutine(ClearRingsIn(ServiceLocator.Get.GetService<DLGamePlayModel>().
				BeatLenSecs * 0.75F));
	}
	
	private IEnumerator ClearRingsIn(float secs) {
		yield return new WaitForSeconds(secs);
		ClearRings();
	}
	
	private void ClearRings() {
		// Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
		for (int i = m_rings.Count - 1; i >= 0; i--) {
			PackedSprite ring = m_rings[i];
			m_rings.RemoveAt(i);
			UnityEngine.Object.Destroy(ring.gameObject);
		}
	}
}
