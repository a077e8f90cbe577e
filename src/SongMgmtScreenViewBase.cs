using UnityEngine;

/// <summary>
/// Base of the song-management screen views: the top logo, back and home buttons and loading
/// circle that every such screen places; Release deletes them with the subclass's placements.
/// </summary>
public abstract class SongMgmtScreenViewBase : MBView, SongMgmtScreenView
{
	public LLSpritePlacement m_topLogo;
	public LLButtonPlacement m_backButton;
	public LLButtonPlacement m_homeButton;
	public LLSpritePlacement m_loadingCircle;

	public PackedSprite TopLogo { get { return m_topLogo.ManagedObject; } }
	public UIButton BackButton { get { return m_backButton.ManagedObject; } }
	public UIButton HomeButton { get { return m_homeButton.ManagedObject; } }
	public PackedSprite LoadingCircle { get { return m_loadingCircle.ManagedObject; } }

	public override void Release()
	{
		base.Release();
		m_topLogo.Delete();
		m_backButton.Delete();
		m_homeButton.Delete();
		m_loadingCircle.Delete();
	}
}
