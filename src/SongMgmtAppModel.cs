using System.Collections;

/// <summary>
/// Model of the song-management scene: whether the splash video has been shown. Loading it has
/// nothing to fetch.
/// </summary>
public class SongMgmtAppModel : AbstractCoLoadableModel
{
	private bool m_hasShownSplashScreen;

	public bool HasShownSplashScreen
	{
		set { m_hasShownSplashScreen = value; }
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		LoadSuccess();
		yield break;
	}

	protected override void DoUnload()
	{
	}
}
