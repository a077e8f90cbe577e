/*
 * Keeps the pause button's visibility in a flag and reapplies it to the button every frame,
 * starting hidden.
 */
using UnityEngine;

public class LL2GamePlayView : MBView 
{
	public LLButtonPlacement				m_pauseButton;
	private bool isPauseVisible;
	
	public UIButton PauseButton
	{
		get { return m_pauseButton.ManagedObject; }
	}
	
	public void ShowPause(bool flag)
	{
		isPauseVisible = flag;
	}
	
	void Awake()
	{
		ShowPause(false);
	}
	
	void Update()
	{
		m_pauseButton.ManagedObject.Hide(!isPauseVisible);
	}
}
