/*
 * Keeps ring results in the order they were added. It raises RingAdded after each add and
 * RingsCleared after clearing. LastRingScore returns the newest result, or null when the list is
 * empty.
 */
using System;
using System.Collections.Generic;

public class DLMoveFeedbackRingModel : Model {
	private List<DLResult> m_ringScores = new List<DLResult>();

	public DLMoveFeedbackRingModel() : base() {}

	public event EventHandler RingAdded;
	public event EventHandler RingsCleared;

	public int NumRings {
		get { return m_ringScores.Count; }
	}

	public DLResult LastRingScore {
		get { 
			if (m_ringScores.Count == 0) {
				return null;
			} else {
				return m_ringScores[m_ringScores.Count - 1]; 
			}
		}
	}

	public void AddRing(DLResult result) {
		// A null result is stored as given, and LastRingScore then returns null for it.
		m_ringScores.Add(result);
		if (RingAdded != null) {
			RingAdded(this, EventArgs.Empty);
		}
	}

	public void ClearRings() {
		m_ringScores.Clear();
		if (RingsCleared != null) {
			RingsCleared(this, EventArgs.Empty);
		}
	}
}
