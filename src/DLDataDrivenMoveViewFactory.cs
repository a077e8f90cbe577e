/*
 * Builds and pools move views from move definitions keyed by move id. SetMoveDef and ConfigureWith
 * register definitions, and a later one with the same id replaces the earlier. GetMove creates one
 * pool per id on first request, backed by an empty composite move view prototype. The pool's hooks
 * call back here: ConfigureNewInstance adds a child per gesture (a tap, or a swipe with spline
 * points), and InitInstance frames the view with a frame from the frame factory. DeleteMovePool
 * destroys every pool and its prototype but keeps the definitions.
 */
using UnityEngine;
using System.Collections.Generic;

public class DLDataDrivenMoveViewFactory : DLMoveViewFactory {
	/// <summary>
	/// Copied into each swipe view only when a new instance is configured, so a change affects only
	/// views built afterwards.
	/// </summary>
	public float m_swipeArrowSpacing = 0.5F;

	private SpritePool m_tapFactory;
	private SpritePool m_arrowFactory;
	private ObjectFactory<DLMoveBoardFrameView> m_frameFactory;
	private Dictionary<string, DLDataDrivenMoveDTO> m_moveDefsByMoveId 
			= new Dictionary<string, DLDataDrivenMoveDTO>();
	private Dictionary<string, MovePool> m_movePoolsByMoveId = new Dictionary<string, MovePool>();
	private ObjectRetainer<DLMoveView> m_objectRetainer;

	public DLDataDrivenMoveViewFactory(
			SpritePool tapFac, SpritePool arrowFac, ObjectFactory<DLMoveBoardFrameView> frameFactory, 
			ObjectRetainer<DLMoveView> objectRetainer) {
		m_tapFactory = tapFac;
		m_arrowFactory = arrowFac;
		m_frameFactory = frameFactory;
		m_objectRetainer = objectRetainer;
	}

	public void DeleteMovePool() {
		// Pools are destroyed from the detached dictionary, so the next GetMove for any id builds
		// a fresh pool.
		Dictionary<string, MovePool> oldPoolsByMoveId = m_movePoolsByMoveId;
		m_movePoolsByMoveId = new Dictionary<string, MovePool>();
		foreach (string dictKey in oldPoolsByMoveId.Keys) {
			MovePool p = null;
			if (oldPoolsByMoveId.TryGetValue(dictKey, out p)) {
				p.DestroyPool();
			}
		}
	}

	public void ConfigureWith(DLSongGamePlayData data) {
		foreach (DLDataDrivenMoveDTO moveDef in data.MoveDefinitions) {
			SetMoveDef(moveDef);
		}
	}

	public void SetMoveDef(DLDataDrivenMoveDTO moveDef) {
		// Assigning through the indexer makes a duplicate id overwrite the stored definition.
		m_moveDefsByMoveId[moveDef.MoveId] = moveDef;
	}

	public DLMovePresenter DeleteMove(DLMovePresenter p) {
		if (p != null) {
			p.UnbindAndDelete();
		}
		// Always returns null, so a caller can clear its reference with p = factory.DeleteMove(p).
		return null;
	}

	public DLMoveView GetMove(string moveId) {
		MovePool movePool = GetMovePool(moveId);
		if (movePool == null) {
			return null;
		}
		return movePool.GetInstance();
	}

	private MovePool GetMovePool(string moveId) 
	{
		MovePool movePool = null;
		// A cached pool keeps the DTO it captured at creation, so a later SetMoveDef for the same
		// id does not reach it.
		if (m_movePoolsByMoveId.TryGetValue(moveId, out movePool)) {
			return movePool;
		}

		DLDataDrivenMoveDTO data = null;
		if (!m_moveDefsByMoveId.TryGetValue(moveId, out data)) {
			UnityEngine.Debug.LogWarning("[" + UnityEngine.Time.time + "] " + 
					this.GetType() + "::GetMove No move definition for '"  + moveId + "'");
			return null;
		}

		// The prototype is an empty composite view held by the object retainer; no gesture
		// children are added to it here.
		DLMoveView movePrototype = CreateMovePrototype(moveId);

		movePool = new MovePool(new GenericPrototypeObjectFactory<DLMoveView>(movePrototype),
				m_objectRetainer, this, data, movePrototype);
		movePool.PoolObjects = true;
		m_movePoolsByMoveId[moveId] = movePool;

		return movePool;
	}

	private void ActivateMove(DLCompositeMoveView m) {
		if (m != null) {
			m.FrameWith(m_frameFactory.GetInstance());
		}
	}

	private void ConfigureNewMoveInstance(DLCompositeMoveView move, DLDataDrivenMoveDTO data) {
		if (data.Gestures != null) {
			for (int i = 0; i < data.Gestures.Count; i++) {
				DLDataDrivenMoveGestureDTO gesture = data.Gestures[i];
				// Child is named "<move name>-<index>" and gets unit local scale under the move.
				GameObject gestureGo = new GameObject(move.name + "-" + i);
				gestureGo.transform.parent = move.transform;
				gestureGo.transform.localScale = Vector3.one;
				if (gesture.GestureType == DLGestureType.SWIPE) {
					ConfigureSwipe(gestureGo, gesture);
				} else {
					ConfigureTap(gestureGo, gesture);
				}
			}
		}
	}

	public DLMoveView CreateMovePrototype(string moveId) {
		GameObject proto = new GameObject("MoveView-" + moveId);
		DLCompositeMoveView move = proto.AddComponent<DLCompositeMoveView>();
		m_objectRetainer.Retain(move);
		return move;
	}

	/// <summary>
	/// Unset components stay 0: null gives (0,0,0), [1,2] gives (1,2,0), and entries past the third
	/// are ignored.
	/// </summary>
	private Vector3 AtoV3(float[] a) {
		Vector3 v = new Vector3();
		if (a != null) {
			if (a.Length > 0) {
				v.x = a[0];
			}
			if (a.Length > 1) {
				v.y = a[1];
			}
			if (a.Length > 2) {
				v.z = a[2];
			}
		}
		return v;
	}

	private void ConfigureTap(GameObject tap, DLDataDrivenMoveGestureDTO data) {
		tap.name += "-tap";
		DLTapGestureView tapView = tap.AddComponent<DLTapGestureView>();
		tapView.SetTapFactory(m_tapFactory);
		tap.transform.localPosition = AtoV3(data.Position);
	}

	private void ConfigureSwipe(GameObject swipe, DLDataDrivenMoveGestureDTO data) {
		swipe.name += "-swipe";
		DLSwipeGestureView swipeView = swipe.AddComponent<DLSwipeGestureView>();
		swipeView.SetArrowFactory(m_arrowFactory);
		swipeView.ArrowSpacing = m_swipeArrowSpacing;
		// The swipe sits at the move's origin; its shape comes from the spline point children
		// placed at the DTO positions.
		swipe.transform.localPosition = Vector3.zero;
		if (data.SwipeSpline != null) {
			List<Transform> splinePts = new List<Transform>();
			for (int i = 0; i < data.SwipeSpline.Count; i++) {
				DLJsonNestableVector3 splinePt = data.SwipeSpline[i];
				// Null spline entries are skipped, so the array may be shorter than SwipeSpline
				// while the child names keep the DTO indices.
				if (splinePt != null) {
					Transform splinePtT = new GameObject(swipe.name + "-spline-" + i).transform;
					splinePtT.parent = swipe.transform;
					splinePtT.localPosition = splinePt.ToV3();
					splinePts.Add(splinePtT);
				}
			}
			swipeView.SwipeSpine = splinePts.ToArray();
		}
	}

	/// <summary>
	/// Pool for a single move id that holds its parent factory, DTO and prototype so the hooks can
	/// configure and frame views and teardown can drop the prototype.
	/// </summary>
	internal class MovePool : GenericObjectPool<DLMoveView> {

		private DLDataDrivenMoveViewFactory m_parent;
		private DLDataDrivenMoveDTO m_data;
		private DLMoveView m_movePrototype;

		public MovePool(ObjectFactory<DLMoveView> moveFac, ObjectRetainer<DLMoveView> moveRetainter, 
				DLDataDrivenMoveViewFactory parent, DLDataDrivenMoveDTO data, DLMoveView movePrototype
				) : base(moveFac, moveRetainter) {
			m_parent = parent;
			m_data = data;
			m_movePrototype = movePrototype;
		}

		public override void DestroyPool() {
			base.DestroyPool();
			// The prototype lives outside the pooled objects, so it is destroyed separately after
			// the base teardown.
			ActivatableUtil.Destroy(m_movePrototype);
		}

		protected override void InitInstance(object o) {
			m_parent.ActivateMove(o as DLCompositeMoveView);
		}

		protected override void ConfigureNewInstance(object o) {
			m_parent.ConfigureNewMoveInstance(o as DLCompositeMoveView, m_data);
		}

	}

}
