/*
 * The static colours form a shared feedback palette. DLFeedbackColorsConfig keeps editable copies
 * of the same defaults, and ApplyFeedbackColors overwrites the statics with them, which changes
 * the colours for every later reader.
 */
using UnityEngine;

public class DLFeedbackColors {
	public static Color TAP_NOW = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public static Color DEFAULT = new Color(0.97f, 0.152f, 1.0f, 0.4f);
	public static Color PERFECT = new Color(0.0f, 1.0f, 0.0f, 0.4f);
	public static Color GOOD = new Color(0.3f, 1.0f, 0.3f, 0.4f);
	public static Color OK = new Color(0.97f, 0.152f, 1.0f, 0.4f);
	public static Color FAIL = new Color(1.0f, 0.0f, 0.25f, 0.4f);
}

public class DLFeedbackColorsConfig : MonoBehaviour {
	
	public Color m_tapNow = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Color m_default = new Color(0.97f, 0.152f, 1.0f, 0.4f);
	public Color m_perfect = new Color(0.0f, 1.0f, 0.0f, 0.4f);
	public Color m_good = new Color(0.3f, 1.0f, 0.3f, 0.4f);
	public Color m_ok = new Color(0.97f, 0.152f, 1.0f, 0.4f);
	public Color m_fail = new Color(1.0f, 0.0f, 0.25f, 0.4f);

	/// <summary>
	/// Until this runs, the statics keep their built-in values; Color is a struct, so each
	/// assignment copies the value.
	/// </summary>
	public void ApplyFeedbackColors() {
		DLFeedbackColors.TAP_NOW = m_tapNow;
		DLFeedbackColors.DEFAULT = m_default;
		DLFeedbackColors.PERFECT = m_perfect;
		DLFeedbackColors.GOOD = m_good;
		DLFeedbackColors.OK = m_ok;
		DLFeedbackColors.FAIL = m_fail;
	}

}

public class DLFeedbackColorsConfigServiceRegistration
	: GenericMBServiceRegistration<DLFeedbackColorsConfig> {}
