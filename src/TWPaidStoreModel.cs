/*
 * Keeps the paid store's song packs from a successful load for the current account, plus a pack
 * selection that callers set. Unloading clears the packs but leaves SelectedSongPack as it was.
 */
using System.Collections.Generic;

public class TWPaidStoreModel : AbstractTWSModel<LoadPaidStoreRequest>, PaidStoreModel
{
	private List<SongPackModel> m_packList;

	public SongPackModel SelectedSongPack
	{
		get;
		set;
	}
	
	public List<SongPackModel> SongPacks
	{   
		get { return m_packList; }
	}

	/// <summary>
	/// Returns null when the packs are not loaded or no pack's Id equals the given id.
	/// </summary>
	public SongPackModel GetSongPackById(string id)
	{
		if (m_packList == null)
		{
			return null;
		}
		foreach (SongPackModel item in m_packList)
		{
			if (item.Id.Equals(id))
			{
				return item;
			}
		}			
		return null;
	}
	
	/// <summary>
	/// Needs loaded packs; it matches song Ids across the song lists of every pack.
	/// </summary>
	public bool HasSong(SongModel song)
	{
		string songId = song.Id;
		foreach (SongPackModel pack in this.SongPacks)
		{
			foreach (SongModel item in pack.Songs)
			{
				if (item.Id == songId)
				{
					return true;
				}
			}
		}
		
		return false;
	}

	protected override LoadPaidStoreRequest CreateLoadRequest()
	{
		return ServiceLocator.Get.GetService<StoreService>().LoadPaidStore(AccountModel.UUID);
	}

	protected override void ProcessSuccessResponse(LoadPaidStoreRequest req)
	{
		m_packList = req.SongPacks;
	}

	protected override void DoUnload()
	{
		m_packList = null;
	}
}
