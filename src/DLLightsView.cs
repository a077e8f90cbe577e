/*
 * Exposes the inspector-assigned light to the lights presenter.
 */
using UnityEngine;

public class DLLightsView : MBView {	
	
	public Light m_light = null;
	
	public Light ActiveLight {
		get { return m_light; }
	}
}
