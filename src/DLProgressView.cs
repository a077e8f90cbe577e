/*
 * Exposes the placed progress bar to DLProgressPresenter.
 */
using UnityEngine;

public class DLProgressView : MBView {
	public LLProgressBarPlacement m_progressBar = null;

	
	public UIProgressBar ProgressBar {
		get { return m_progressBar.ManagedObject; }
	}
}
