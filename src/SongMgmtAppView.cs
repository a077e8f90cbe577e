using UnityEngine;

/// <summary>
/// View of the song-management scene: the scene-wide loading circle and modal alert layer.
/// </summary>
public class SongMgmtAppView : MBView, HasLoadingScreenView
{
	public PackedSprite m_loadingCircle;
	public MBView m_modalAlertView;

	public PackedSprite LoadingCircle { get { return m_loadingCircle; } }
	public MBView ModalAlertView { get { return m_modalAlertView; } }
}
