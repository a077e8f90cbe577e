/// <summary>
/// Play and pause buttons of a song's streaming sample; clipped with the list cell that holds them.
/// </summary>
public class SamplePlayControlsView : MBView, Clippable
{
	public UIButton m_playButton = null;
	public UIButton m_pauseButton = null;

	public UIButton PlayButton { get { return m_playButton; } }
	public UIButton PauseButton { get { return m_pauseButton; } }

	public Rect3D ClippingRect
	{
		set
		{
			m_playButton.ClippingRect = value;
			m_pauseButton.ClippingRect = value;
		}
	}

	public void Unclip()
	{
		m_playButton.Unclip();
		m_pauseButton.Unclip();
	}
}
