/*
 * Base for timed effects: Start runs the StartEffect hook and records the start time. Each frame,
 * Update passes elapsed seconds to UpdateEffect until duration has passed, then raises the finish
 * event and destroys the game object.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
	public delegate void EffectFinishedDelegate(Effect effect);
	public event EffectFinishedDelegate EffectFinishedEvent;

	public float duration = 0.0f;

	private float startTime = 0.0f;
	protected virtual void StartEffect() {}
	protected virtual void UpdateEffect(float time) {}

	// Use this for initialization
	void Start ()
	{
		StartEffect();
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With duration 0 the first Update goes straight to finishing.
		if (Time.time < startTime + duration)
		{
			UpdateEffect(Time.time - startTime);
		}
		else
		{
			if (EffectFinishedEvent != null)
			{
				EffectFinishedEvent(this);
			}
			
			// The object may already have been destroyed by a finish handler, so it is checked
			// before destroying.
			if (this != null && gameObject != null)
			{
				DestroyImmediate(gameObject);
			}
		}
	}
}
