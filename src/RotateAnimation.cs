using UnityEngine;

/// <summary>
/// Spins the object around the back axis at a constant rate, frame-rate independent.
/// </summary>
public class RotateAnimation : MonoBehaviour {

	private Transform m_transform;
	public float m_rotDegreesPerSec = 360 * 2;

	// Use this for initialization
	void Start () {
		m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion q = Quaternion.AngleAxis( m_rotDegreesPerSec * Time.deltaTime, Vector3.back );
		m_transform.rotation *= q;
	}
}
