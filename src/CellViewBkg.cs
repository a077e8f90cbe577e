/*
 * Lets a list cell background be pooled. Activate shows its object tree and enables the button.
 * Passivate hides it. Delete hands off to a delegate if one is set, and otherwise destroys the
 * object.
 */
using UnityEngine;

public class CellViewBkg : MonoBehaviour, Activatable {
	public ContainerClippingUIListButton	m_button;

	private DeletionDelegate	m_deletionDelegate = null;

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
		m_button.controlIsEnabled = true;
	}
	
	public virtual void Passivate(){
		// Resetting before hiding unclips the button's children and drops them, so a reused cell
		// keeps none from its last use.
		m_button.Reset();
		this.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void Delete() {
		if (m_deletionDelegate != null) {
			m_deletionDelegate.Delete();
		} else {
			GameObject.Destroy(this.gameObject);
		}
	}
	
	public ContainerClippingUIListButton Button {
		get {
			return m_button;
		}
	}
}
