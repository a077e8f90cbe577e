/*
 * A packed sprite that can be pooled and tested for position against coordinates. Activate runs
 * Init again and restores the layer saved on the first Init. Passivate stops animation and
 * coroutines and hides the object. Delete first notifies and drops the deletion listeners, then
 * hands off to the deletion delegate if one is set, and otherwise deletes and destroys the object.
 * The edge tests treat the transform's position as the sprite's center.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolableSprite : PackedSprite, Activatable {

	public delegate void DeletionListenerFunc(PoolableSprite 	o);
	public delegate void DeletionDelegateFunc(PoolableSprite 	o);

	private DeletionDelegate			m_deletionDelegate = null;
	private List<DeletionListenerFunc>	m_deletionListeners = null;
	/// <summary>
	/// The layer is captured at the first Init, and Activate writes it back onto the object.
	/// </summary>
	private int							m_layer;

	protected Transform		m_transform;
	private bool 			m_soInit = false;

	public DeletionDelegate DeletionDelegate {
		get {
			return m_deletionDelegate;
		}

		set {
			m_deletionDelegate = value;
		}
	}

	public void AddDeletionListener(DeletionListenerFunc deletionListener) {
		if (m_deletionListeners == null) {
			m_deletionListeners = new List<DeletionListenerFunc>();
		}
		m_deletionListeners.Add(deletionListener);
	}

	private void NotifyDeletionListeners() {
		if (m_deletionListeners != null) {
			// Runs from last to first and removes each listener after calling it, so each
			// registration fires at most once.
			for (int i = m_deletionListeners.Count - 1; i >= 0; i--) {
				m_deletionListeners[i](this);
				m_deletionListeners.RemoveAt(i);
			}
		}
	}
	
	protected override void Awake() {
		base.Awake();
		Init();
	}

	protected override void Init() {
		base.Init();
	
		// This guard keeps later Init calls, such as the one from Activate, from overwriting the
		// cached transform and the saved layer.
		if(!m_soInit){
			m_transform = this.transform;
			m_layer = gameObject.layer;
			m_soInit = true;
		}
	}

	public bool SpansX(float x) {
		if (LeftOf(x)) {
			return false;
		}
		if (RightOf(x)) {
			return false;
		}

		return true;
	}

	public bool Below(float yPos) {
		return m_transform.position.y + height/2 < yPos;
	}

	public bool Above(float yPos) {
		return m_transform.position.y - height/2 > yPos;
	}

	public bool LeftOf(float xPos) {
		return m_transform.position.x + width/2 < xPos;
	}

	public bool RightOf(float xPos) {
		return m_transform.position.x - width/2 > xPos;
	}

	public float MinRadius {
		get {
			return Mathf.Max(width, height)/2;
		}
	}
	
	public float BottomY {
		get {
			return m_transform.position.y - height/2;
		}
	}
	
	public Vector3 BottomCenter {
		get {
			Vector3 pos = m_transform.position;
			pos.y -= height/2;
			return pos;
		}
	}

	public void Delete() {
		NotifyDeletionListeners();
		if (m_deletionDelegate != null) {
			m_deletionDelegate.Delete();
		} else {
			base.Delete();
			if (!Application.isPlaying) {
				GameObject.DestroyImmediate(gameObject);
			} else {
				GameObject.Destroy(gameObject);
			}
		}
	}

	public virtual void Activate() {
		Init();
		this.gameObject.SetActiveRecursively(true);
		this.gameObject.layer = m_layer;
	}

	public virtual void Passivate() {
		this.StopAnim();
		this.StopAllCoroutines();
		this.gameObject.SetActiveRecursively(false);
	}
}
