/*
 * View for one difficulty level. It exposes the label, high score and star texts, the tap button
 * and the lock sprite assigned in the scene. Its Reset does nothing.
 */
using UnityEngine;

public class LL2DifficultyLevelView : MBView 
{
    public SpriteText m_label;
    public SpriteText m_highScore;
    public SpriteText m_stars;
    public UIButton m_button;
    public PackedSprite m_locked;

    public SpriteText Label { get { return m_label; } }

    public SpriteText HighScore { get { return m_highScore; } }

    public SpriteText Stars { get { return m_stars; } }

    public UIButton Button { get { return m_button; } }

    public PackedSprite Locked { get { return m_locked; } }

    public override void Reset() {

    }
}
