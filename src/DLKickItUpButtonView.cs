/// <summary>
/// Exposes the placed button and transition sprite as managed objects and deletes both placements
/// when released.
/// </summary>
public class DLKickItUpButtonView : MBView {
	public LLButtonPlacement m_button = null;
	
	
	public LLSpritePlacement m_transitionAnim;
	
	
	public UIButton Button {
		get { return m_button.ManagedObject; }
	}
	
	public PackedSprite TransitionAnim {
		get { return m_transitionAnim.ManagedObject; }
	}
	
	public override void Release() {
		base.Release();
		m_button.Delete();
		m_transitionAnim.Delete();
	}
}
