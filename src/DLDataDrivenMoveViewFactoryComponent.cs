/*
 * Unity component exposing the data-driven move view factory. The factory is built on first use
 * from the inspector-assigned tap and arrow sprite pools and frame factory, and views are retained
 * under this transform. DeleteMovePool does nothing until the factory exists, so it never forces
 * its creation.
 */
using UnityEngine;

public class DLDataDrivenMoveViewFactoryComponent : MonoBehaviour, DLMoveViewFactory {
	public SpritePoolComponent m_tapFactory;
	public SpritePoolComponent m_arrowFactory;
	public DLMoveBoardFrameViewFactory m_frameFactory;

	private DLDataDrivenMoveViewFactory m_moveViewFactory;
	
	public DLDataDrivenMoveViewFactoryComponent() : base() {}

	public void DeleteMovePool() {
		if (m_moveViewFactory != null) {
			m_moveViewFactory.DeleteMovePool();
		}
	}

	public void ConfigureWith(DLSongGamePlayData songData) {
		MoveViewFactory.ConfigureWith(songData);
	}

	public DLMovePresenter DeleteMove(DLMovePresenter p) {
		return MoveViewFactory.DeleteMove(p);
	}

	public DLMoveView GetMove(string moveId) {
		return MoveViewFactory.GetMove(moveId);
	}

	private DLDataDrivenMoveViewFactory MoveViewFactory {
		get {
			if (m_moveViewFactory == null) 
			{
				// Inspector fields are read only here, so changing them after the first access has
				// no effect.
				m_moveViewFactory = new DLDataDrivenMoveViewFactory(
						m_tapFactory, m_arrowFactory, m_frameFactory, 
						new UnityComponentRetainer<DLMoveView>(this.transform)
						);
			}
			return m_moveViewFactory;
		}
	}
}
