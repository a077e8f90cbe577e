/*
 * Holds the tutorial screen's label and button placements and exposes the objects they manage to
 * LL2TutorialPresenter.
 */
using UnityEngine;

public class LL2TutorialView : SongMgmtScreenViewBase 
{
    public LLLabelPlacement m_howToPlayLabel;
    public LLLabelPlacement m_continueLabel;
    public LLButtonPlacement m_clickAheadButton;

	public SpriteText HowToPlayLabel { get { return m_howToPlayLabel.ManagedObject; } }
	public SpriteText ContinueLabel { get { return m_continueLabel.ManagedObject; } }
	public UIButton ClickAheadButton { get { return m_clickAheadButton.ManagedObject; } }
}
