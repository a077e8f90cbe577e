/*
 * Sets the view's light to one of two inspector colours. Go and Unbind only toggle an active flag
 * that Update checks.
 */
using UnityEngine;

public class DLLightsPresenter : MBGenericViewComponentPresenter<DLLightsModel, DLLightsView> {
	private bool m_active = false;
	
	public float m_minIntensity = 0.7f;
	public float m_intensityRange = 2.0f;
	public Color m_onColor = Color.white;
	public Color m_offColor = Color.black;
	
	// Methods ***********************************************
	public override void Bind() { }
	
	public override void Go() {
		m_active = true;
	}
	
	public override void Unbind() {
		m_active = false;
	}
	
	private void Update() {
		if(m_active) {
		}
	}
	
	public void LightsOn(bool tf) {
		// True gives the on colour, false the off colour; the light's enabled state is left alone.
		m_view.ActiveLight.color = (tf) ? m_onColor : m_offColor;
	}
}
