/*
 * Wraps the legacy Animation component to queue clips, raise an event when playback ends, and keep
 * the clip's speed in step with the public speed field. Update polls each frame: once the
 * component stops playing it clears its state and fires the event; otherwise it pushes the public
 * speed to the current clip, unless a pause or an explicit-speed Play has set the override.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
	public delegate void AnimationFinishedDelegate(AnimationController controller, string clipName);
	public event AnimationFinishedDelegate AnimationFinishedEvent;
	
	public string startingClipName;
	
	private bool playing;
	private AnimationState currentState = null;
	private string currentClip;
	private float m_curAnimSpeed;
	private bool m_overrideSpeed;
	/// <summary>
	/// Set only by the explicit-speed Play overload; Resume copies it back into the override so
	/// that speed is not replaced by the public field afterwards.
	/// </summary>
	private bool m_explicitSpeed;

	public float speed = 1.0f;	

	void Start ()
	{
		if (!string.IsNullOrEmpty(startingClipName))
		{
			Play(startingClipName);
		}
	}
	
	
	
	void Update()
	{
		if (playing && !animation.isPlaying)
		{
			string clipName = currentClip;
			// State is cleared before the event fires, so a handler can call Play to start a new
			// clip without that clip being wiped afterwards.
			playing = false;
			currentState = null;
			currentClip = null;
			
			if (AnimationFinishedEvent != null)
			{
				AnimationFinishedEvent(this, clipName);
			}
		}
		else if ((currentState != null) && !m_overrideSpeed)
		{
			if (currentState.speed != speed)
			{
			    currentState.speed = speed;
			}
		}
	}



	public void Play(string clipName)
	{
		currentClip = clipName;
		currentState = animation.PlayQueued(currentClip, QueueMode.CompleteOthers);
		currentState.speed = speed;
		playing = true;
		// Plain Play follows the public speed field, which Update keeps applying while no override
		// is set.
		m_explicitSpeed = false;
	}

	public void Pause()
	{
		if (currentState != null)
		{
			m_overrideSpeed = true;
			currentState.speed = 0;
		}
	}

	public void Resume()
	{
		if (currentState != null)
		{
			// Unless the clip was played at an explicit speed, clearing the override lets Update
			// push the public speed again on the next frame.
			m_overrideSpeed = m_explicitSpeed;
			currentState.speed = m_curAnimSpeed;
		}
	}

	public void Play(string clipName, float atSpeed, bool crossFade)
	{
		Play(clipName, atSpeed, crossFade, QueueMode.CompleteOthers);
	}

	public void Play(string clipName, float atSpeed, bool crossFade, QueueMode mode)
	{
		currentClip = clipName;
		
		// Cross-fading blends into the new clip over 0.3 seconds.
		if (crossFade)
			currentState = animation.CrossFadeQueued(currentClip, 0.3f, mode);
		else
			currentState = animation.PlayQueued(currentClip, mode);
		
		currentState.speed = atSpeed;
		playing = true;
		m_overrideSpeed = true;
		m_explicitSpeed = true;
		m_curAnimSpeed = atSpeed;
	}
}
