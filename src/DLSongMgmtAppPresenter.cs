using System;

/// <summary>
/// PlaceController of the DL song-management scene, which opens on the main menu. A song the
/// game-play model has loaded goes to the game: DL's model always sets a difficulty.
/// </summary>
public class DLSongMgmtAppPresenter : SongMgmtAppPresenter
{
	protected override Place DefaultPlace
	{
		get { return MainMenuScreen.PLACE; }
	}

	public override void Bind()
	{
		base.Bind();
		ServiceLocator.Get.GetService<GamePlayModel>().LoadSucceeded += OnGamePlayModelLoadSuccess;
		ServiceLocator.Get.GetService<GamePlayModel>().LoadFailed += OnGamePlayModelLoadFail;
	}

	public override void Unbind()
	{
		base.Unbind();
		ServiceLocator.Get.GetService<GamePlayModel>().LoadSucceeded -= OnGamePlayModelLoadSuccess;
		ServiceLocator.Get.GetService<GamePlayModel>().LoadFailed -= OnGamePlayModelLoadFail;
	}

	void OnGamePlayModelLoadSuccess(object sender, EventArgs args)
	{
		ServiceLocator.Get.GetService<AppController>().GoToPlace(GamePlayScreen.PLACE);
	}

	void OnGamePlayModelLoadFail(object sender, EventArgs args)
	{
		// Song is probably corrupted.
		NotificationBus.Get.Dispatch<SongSelectionNotifications>(SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED);
	}
}
