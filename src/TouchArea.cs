/*
 * Turns screen touches into events for a rectangular area of the scene. Awake subscribes the
 * listed behaviours and records which touch phases to report. Start picks a camera and projects
 * the area's world rectangle to a screen rectangle, optionally recomputed each FixedUpdate. Update
 * then raises TouchEvent, with a TouchInfo copy, for each touch in a listed phase that falls
 * inside that rectangle.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Read-only copy of the touch fields handed to subscribers.
/// </summary>
public struct TouchInfo
{
	public readonly TouchPhase phase;
	public readonly Vector2 position;
	public readonly Vector2 deltaPosition;
	public readonly float deltaTime;
	
	public TouchInfo(TouchPhase phase, Vector2 position, Vector2 deltaPosition, float deltaTime)
	{
		this.phase = phase;
		this.position = position;
		this.deltaPosition = deltaPosition;
		this.deltaTime = deltaTime;
	}
	
	public override string ToString() 
	{
		return string.Format("[TouchInfo phase={0} position={1} deltaPosition={2} deltaTime={3}]", phase, position, deltaPosition, deltaTime);
	}
}

[ExecuteInEditMode]
public class TouchArea : MonoBehaviour
{
	public delegate void TouchEventDelegate(TouchArea sender, TouchInfo info);
	public event TouchEventDelegate TouchEvent;
	
	public Vector2 size;

    /// <summary>
    /// Only phases listed here are reported by Update; null or empty reports none.
    /// </summary>
    public TouchPhase[] touchPhases;

	public MonoBehaviour[] touchEventSubscribers;
	public bool recalculateTouchRectOnFixedUpdate;
	public bool debug;

	private Rect hitRect;
    public Camera projectionCamera;
	
	private List<TouchPhase> touchPhasesToRaiseEvents;
	
	void Awake()
	{
		if (touchEventSubscribers != null)
		{
			foreach (MonoBehaviour sub in touchEventSubscribers)
			{
				// The cast throws if a listed behaviour does not implement ITouchEventSubscriber.
				this.TouchEvent += new TouchEventDelegate(((ITouchEventSubscriber)sub).OnTouchEvent);
			}
		}
		
		this.touchPhasesToRaiseEvents = new List<TouchPhase>();
		if (touchPhases != null)
		{
			this.touchPhasesToRaiseEvents.AddRange(touchPhases);
		}
	}

    private void Start()
    {
        foreach (Camera cam in Camera.allCameras)
        {
            // The first camera in Camera.allCameras whose name contains "main" or "game" wins.
            if (cam.name.ToLowerInvariant().Contains("main") || cam.name.ToLowerInvariant().Contains("game"))
            {
                this.projectionCamera = cam;
                break;
            }
        }

        // The hit rect is computed once here unless recalculateTouchRectOnFixedUpdate is set, so
        // otherwise moving the object leaves the touch area where it was.
        CalcHitRect();
    }

    // Update is called once per frame
    void Update ()
	{
		// With no subscribers the touch loop is skipped entirely.
		if (gameObject.active && TouchEvent != null)
		{
			Touch[] touches = (Touch[]) Input.touches.Clone();
						
			if (touches.Length > 0)
			{
				
				
				foreach (Touch t in touches)
				{
					if (this.touchPhasesToRaiseEvents.Contains(t.phase) && hitRect.Contains(t.position))
					{
						TouchInfo info = new TouchInfo(t.phase, t.position, t.deltaPosition, t.deltaTime);
						TouchEvent(this, info);
					}
				}
			}
		}
	}

    void FixedUpdate()
    {
        if (gameObject.active && recalculateTouchRectOnFixedUpdate)
        {
            CalcHitRect();
        }
    }
	
	private void CalcHitRect()
	{		
        // Corners lie half the size away from the centre, scaled by lossy scale; for example, size
        // (4, 2) at scale 1 puts them 2 left and 1 up, and 2 right and 1 down.
        Vector3 topLeft = transform.position + Vector3.left * this.size.x / 2 * transform.lossyScale.x + Vector3.up * this.size.y / 2 * transform.lossyScale.y;
        Vector3 bottomRight = transform.position + Vector3.right * this.size.x / 2 * transform.lossyScale.x + Vector3.down * this.size.y / 2 * transform.lossyScale.y;
	
        Vector3 screenTopLeft = projectionCamera.WorldToScreenPoint(topLeft);
        Vector3 screenBottomRight = projectionCamera.WorldToScreenPoint(bottomRight);
	    // Screen y grows upward, so the bottom-right corner gives the rect's minimum y and the
	    // height is top minus bottom.
	    this.hitRect = new Rect(screenTopLeft.x, screenBottomRight.y, screenBottomRight.x - screenTopLeft.x, screenTopLeft.y - screenBottomRight.y);
	}
}
