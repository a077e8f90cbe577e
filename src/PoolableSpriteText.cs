/*
 * Sprite text that can be pooled. Activate and Passivate show or hide the whole object, and Delete
 * hands off to a delegate if one is set, otherwise deleting and destroying the object.
 */
using UnityEngine;

public class PoolableSpriteText : DynamicFontSizeSpriteText, Activatable {
	private DeletionDelegate			m_deletionDelegate = null;

	public DeletionDelegate DeletionDelegate {
		get {
			return m_deletionDelegate;
		}

		set {
			m_deletionDelegate = value;
		}
	}
	
	public virtual void Activate(){
		this.gameObject.SetActiveRecursively(true);
	}
	
	public virtual void Passivate(){
		this.gameObject.SetActiveRecursively(false);
	}

	public void Delete() {
		if (m_deletionDelegate != null) {
			m_deletionDelegate.Delete();
		} else {
			base.Delete();
			GameObject.Destroy(this.gameObject);
		}
	}
}
