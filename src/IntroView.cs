/// <summary>
/// Exposes the managed objects of the two intro start buttons and a background view reference.
/// Reset is overridden to do nothing.
/// </summary>
public class IntroView : SongMgmtScreenViewBase
{
	public BackgroundView m_backgroundView;
	
	public LLButtonPlacement m_startButton;
	public LLButtonPlacement m_screenStartButton;
	
	public IntroView()
	{
	}
	
	public UIButton StartButton
	{
		get { return m_startButton.ManagedObject; }	
	}
	
	public UIButton ScreenStartButton
	{
		get { return m_screenStartButton.ManagedObject; }	
	}
	
	public BackgroundView BackgroundView
	{
		get { return m_backgroundView; }	
	}
	
	public override void Reset ()
	{
			
	}
}
