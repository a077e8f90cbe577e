/*
 * Time provider whose play time is set by hand and whose speed is clamped to 0..1, so setting 1.5
 * gives 1.
 */
using UnityEngine;

public class DLFakeTimeProvider : DLTimeProvider {
	
	private float m_playTime;
	private float m_speed = 1F;
	
	public DLFakeTimeProvider() : base() {}
	
	public float PlayTime {
		get { return m_playTime; }
		set { m_playTime = value; }
	}
	
	public float Speed {
		get { return m_speed; }
		set { m_speed = Mathf.Clamp01(value); }
	}
}
