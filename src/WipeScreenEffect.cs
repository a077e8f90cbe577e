/*
 * Pulses the glow effect from 0 up to intensity 3 and back to 0 over dur seconds on a coroutine,
 * then disables the glow.
 */
using UnityEngine;
using System.Collections;

public class WipeScreenEffect : MonoBehaviour
{
	
	public GlowEffect	m_glowEffect;
	
	
	public void WipeScreen(float dur)
	{
		StartCoroutine(DoWipeScreen(dur));
	}
	
	private IEnumerator DoWipeScreen(float dur)
	{
		float endTime = Time.time + dur;
		
		m_glowEffect.enabled = true;
		// With dur 0 or less the loop never runs, so the glow is just enabled and disabled.
		// Overlapping calls each run their own pulse, and the first to finish disables the glow.
		while (Time.time < endTime)
		{	
			// glow effect
			// hat tip: Journey
			float pct = 1.0f - ((endTime - Time.time)/dur);
			// Triangle ramp: for dur 0.3 the peak of 3 comes at 0.15 seconds.
			float glowPct = 2 * ( (pct < 0.5f)? pct : (1.0f - pct));
			m_glowEffect.glowIntensity = 3.0f * glowPct;
			yield return new WaitForEndOfFrame();
		}
		m_glowEffect.enabled = false;
		
	}
}
