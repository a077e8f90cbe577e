/// <summary>
/// View exposing the score SpriteText managed by its label placement.
/// </summary>
public class DLScoreView : MBView {
	public LLLabelPlacement m_scoreLabel;
	
	public DLScoreView() : base() {}

	public SpriteText ScoreLabel {
		get { return m_scoreLabel.ManagedObject; }
	}
}
