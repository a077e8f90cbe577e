/*
 * A sprite pool built from one prefab, which a prototype factory clones. Sprite size is read from
 * the prefab, not from pooled instances.
 */
using UnityEngine;

public class PocoSpritePool : GenericObjectPool<PoolableSprite>, SpritePool {
	private PoolableSprite	m_prefab;

	public PocoSpritePool(PoolableSprite prefab) :
		base(new GenericPrototypeObjectFactory<PoolableSprite>(prefab), new PocoRetainer<PoolableSprite>()) {

		m_prefab = prefab;
	}

	public float SpriteWidth {
		get {
			return m_prefab.width;
		}
	}

	public float SpriteHeight {
		get {
			return m_prefab.height;
		}
	}
}
