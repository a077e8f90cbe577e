/*
 * Binds a song's play and pause buttons to the shared SongSamplePlayerModel. On each play-state
 * notification it drives this component's AudioSource and toggles the buttons. Every instance
 * hears every notification and first checks whether the player's song is its own Model.
 */
using UnityEngine;

/// <summary>
/// Plays and pauses its song's streaming sample through the SongSamplePlayerModel, and plays the
/// loaded sample on its AudioSource; the play button shows unless this song's sample is playing.
/// </summary>
public class SamplePlayControlsPresenter : MBGenericViewComponentPresenter<SongModel, SamplePlayControlsView>
{
	public override void Bind()
	{
		NotificationBus.Get.RegisterListener(LLNotifications.SONG_SAMPLE_PLAY_STATE, OnPlayStateChanged);
		m_view.PlayButton.SetValueChangedDelegate(OnPlayButtonClicked);
		m_view.PauseButton.SetValueChangedDelegate(OnPauseButtonClicked);
	}

	public override void Go()
	{
		DisplayPlayState();
	}

	public override void Unbind()
	{
		NotificationBus.Get.RemoveListener(LLNotifications.SONG_SAMPLE_PLAY_STATE, OnPlayStateChanged);
		m_view.PlayButton.SetValueChangedDelegate(null);
		m_view.PauseButton.SetValueChangedDelegate(null);
	}

	private SongSamplePlayerModel Player
	{
		get { return ServiceLocator.Get.GetService<SongSamplePlayerModel>(); }
	}

	private bool IsThisSong
	{
		get { return Player.Song == Model; }
	}

	private void OnPlayButtonClicked(IUIObject o)
	{
		Player.PlaySongSample(Model);
	}

	private void OnPauseButtonClicked(IUIObject o)
	{
		Player.PauseSongSample();
	}

	private void OnPlayStateChanged(Notification n)
	{
		// Another song's state counts as STOPPED. For example, when song B starts playing, the
		// controls for song A call Stop on their own audio.
		switch (IsThisSong ? Player.PlayState : SongSamplePlayState.STOPPED)
		{
		case SongSamplePlayState.PLAYING:
			audio.clip = Player.SongAudio;
			audio.Play();
			break;
		case SongSamplePlayState.PAUSED:
			audio.Pause();
			break;
		default:
			audio.Stop();
			break;
		}
		DisplayPlayState();
	}

	private void DisplayPlayState()
	{
		// Exactly one button shows: pause while this song plays, and play otherwise, including
		// while it is paused.
		bool playing = IsThisSong && Player.PlayState == SongSamplePlayState.PLAYING;
		m_view.PlayButton.Hide(playing);
		m_view.PauseButton.Hide(!playing);
	}
}
