using System.Collections;

/// <summary>
/// The LL2 top bar's model: the screen's title, and the player's gold notes and silver stars, which
/// it loads; a reload loads the balances again. Load results also go out as
/// LL2PlayerInfoNotifications.
/// </summary>
public class LL2PlayerInfoModel : AbstractCoLoadableModel
{
	private string m_screenTitle;

	public string ScreenTitle
	{
		get { return m_screenTitle; }
		set { m_screenTitle = value; }
	}

	public MyGoldNotesModel GoldNotes
	{
		get { return ServiceLocator.Get.GetService<MyGoldNotesModel>(); }
	}

	public MySilverStarsModel SilverStars
	{
		get { return ServiceLocator.Get.GetService<MySilverStarsModel>(); }
	}

	/// <summary>
	/// The stars won on every playable song, at every level.
	/// </summary>
	public int TotalSongStars
	{
		get
		{
			int total = 0;
			foreach (LibrarySongModel song in ServiceLocator.Get.GetService<SongLibraryModel>().PlayableSongs)
			{
				total += song.TotalStars;
			}
			return total;
		}
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		yield return StartCoroutine(GoldNotes.LoadCoroutine());
		yield return StartCoroutine(SilverStars.LoadCoroutine());

		MyCurrencyModel failed = GoldNotes.IsError ? (MyCurrencyModel)GoldNotes : SilverStars.IsError ? SilverStars : null;
		if (failed != null)
		{
			LoadFail(failed.ErrorType, failed.ErrorMessage);
			NotificationBus.Get.Dispatch(LL2PlayerInfoNotifications.LOAD_FAIL, this);
		}
		else
		{
			LoadSuccess();
			NotificationBus.Get.Dispatch(LL2PlayerInfoNotifications.LOAD_SUCCESS, this);
		}
	}

	protected override void DoUnload()
	{
		GoldNotes.Unload();
		SilverStars.Unload();
	}
}
