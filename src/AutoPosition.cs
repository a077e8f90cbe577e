/*
 * On Awake, rescales the local x position, and optionally the x scale, from a 3:2 reference aspect
 * to the aspect of the first camera whose name contains "game".
 */
using UnityEngine;

public class AutoPosition : MonoBehaviour
{
	//wouldve never guessed this as an aspect ratio but its what we need
	public float referenceAspect = 3 / 2f;

	public bool adjustLocalScale = false;
	
	void Awake()
	{
		Camera gameCamera = null;
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name.ToLowerInvariant().Contains("game"))
			{
				gameCamera = cam;
				break;
			}
		}
		
		// Example: x = 3 with reference 1.5 and camera aspect 16/9 gives 3 / 1.5 * 1.778 ≈ 3.56; y
		// and z are kept.
		transform.localPosition = new Vector3(
            transform.localPosition.x / referenceAspect * gameCamera.aspect,
            transform.localPosition.y,
            transform.localPosition.z);

		if (adjustLocalScale)
		{
			transform.localScale = new Vector3(
				transform.localScale.x / referenceAspect * gameCamera.aspect,
				transform.localScale.y,
				transform.localScale.z);
		}
	}
}
