/*
 * A sprite pool component that starts each new instance and reports sprite size from the first
 * entry of m_prefabs.
 */
using UnityEngine;
using System;

public class SpritePoolComponent : GenericObjectPoolComponent<PoolableSprite>, SpritePool {
	protected override void InitInstance(System.Object o){
		PackedSprite ps = o as PackedSprite;

		ps.Start();
	}

	public float SpriteWidth {
		get {
			return m_prefabs[0].width;
		}
	}
	
	public float SpriteHeight {
		get {
			return m_prefabs[0].height;
		}
	}
}
