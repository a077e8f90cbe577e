/// <summary>
/// Shows a song's album art in its ClippableMeshView; art that isn't loaded yet is asked for and
/// shown when the song reports SONG_THUMBNAIL_LOADED.
/// </summary>
public class SongThumbnailPresenter : MBGenericViewComponentPresenter<SongModel, ClippableMeshView>
{
	private SongModel m_boundSong;

	/// <summary>
	/// Unbinds first, since callers GoWith again without Unbind.
	/// </summary>
	public override void Bind()
	{
		Unbind();
		m_boundSong = Model;
		m_boundSong.NotificationManager.RegisterListener(LLNotifications.SONG_THUMBNAIL_LOADED, OnThumbnailLoaded);
	}

	public override void Go()
	{
		if (Model.IsThumbnailLoaded)
		{
			ShowThumbnail();
		}
		else
		{
			m_view.Hide(true);
			Model.LoadThumbnailImage();
		}
	}

	public override void Unbind()
	{
		if (m_boundSong != null)
		{
			m_boundSong.NotificationManager.RemoveListener(LLNotifications.SONG_THUMBNAIL_LOADED, OnThumbnailLoaded);
			m_boundSong = null;
		}
	}

	private void OnThumbnailLoaded(Notification n)
	{
		ShowThumbnail();
	}

	private void ShowThumbnail()
	{
		m_view.UpdateTexture(Model.AlbumThumbnail);
		m_view.Hide(false);
	}
}
