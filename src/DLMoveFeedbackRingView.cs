/*
 * Spawns copies of the ring prefab as children of this view at the local origin, with identity
 * rotation and unit scale, leaving scale, color and destruction to the caller.
 */
using UnityEngine;

public class DLMoveFeedbackRingView : MBView {
	public PackedSprite m_moveFeedbackRingPrefab;

	public DLMoveFeedbackRingView() : base() {}
	
	public PackedSprite NewMoveFeedbackRing() {
		
		PackedSprite instance = (UnityEngine.Object.Instantiate(m_moveFeedbackRingPrefab.
				gameObject) as GameObject).GetComponent<PackedSprite>();
		
		instance.transform.parent = transform;
		instance.transform.localRotation = Quaternion.identity;
		instance.transform.localScale = Vector3.one;
		instance.transform.localPosition = Vector3.zero;
		
		return instance;
	}
}
