/*
 * Supplies the free-store load request for the current account's UUID and keeps the song list from
 * a successful response; unloading sets the list back to null.
 */
using System.Collections.Generic;

public class TWFreeStoreModel : AbstractTWSModel<LoadFreeStoreRequest>, FreeStoreModel
{
	private List<SongModel> m_songs;

	public List<SongModel> Songs
	{   
		get { return m_songs; }
	}

	/// <summary>
	/// Matches by Id rather than by reference, and needs a loaded list, since Songs is null before
	/// a successful load and after an unload.
	/// </summary>
	public bool HasSong(SongModel song)
	{
		string songId = song.Id;
		foreach (SongModel item in this.Songs)
		{
			if (item.Id == songId)
			{
				return true;
			}
		}

		return false;
	}

	protected override LoadFreeStoreRequest CreateLoadRequest()
	{
		return ServiceLocator.Get.GetService<StoreService>().LoadFreeStore(AccountModel.UUID);
	}

	protected override void ProcessSuccessResponse(LoadFreeStoreRequest req)
	{
		m_songs = req.Songs;
	}

	protected override void DoUnload()
	{
		m_songs = null;
	}
}
