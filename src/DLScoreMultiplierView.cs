/// <summary>
/// View exposing the multiplier SpriteText managed by its label placement.
/// </summary>
public class DLScoreMultiplierView : MBView {
	public LLLabelPlacement m_scoreMultiplierLabel;

	public DLScoreMultiplierView() : base() {}

	public SpriteText ScoreMultiplierLabel {
		get { return m_scoreMultiplierLabel.ManagedObject; }
	}
}
