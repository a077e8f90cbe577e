/*
 * Exposes the gameplay screen's transform, gesture layer, and the pause button and beat label
 * unwrapped from their placement components.
 */
using UnityEngine;

public class DLGamePlayView : MBView
{
	public Transform					m_screenTransform = null;
    public LLButtonPlacement 			m_pauseButton;
	public LLLabelPlacement				m_beatCountLabel;
	/// <summary>
	/// Layer index the presenter hands to each move board.
	/// </summary>
	public static readonly int GESTURE_LAYER = 11;
	
	public Transform					ScreenTransform
	{
		get { return m_screenTransform; }
	}
	
	public int	GestureLayer
	{
		get { return GESTURE_LAYER; }
	}

    public UIButton PauseButton
    {
        get { return m_pauseButton.ManagedObject; }
    }
	
	public SpriteText					BeatCountLabel
	{
		get { return m_beatCountLabel.ManagedObject; }
	}
}
