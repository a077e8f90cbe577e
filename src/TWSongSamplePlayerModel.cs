/*
 * Streams a short audio sample of a song over the network and tracks whether it is playing, paused
 * or stopped. PlaySongSample cancels any running coroutine, unloads the previous sample, and
 * starts a new load through the inherited Load. The load coroutine checks the download once per
 * frame until the clip is ready or an error appears. Play-state changes are published on the
 * global bus only when the state actually changes.
 */
using System.Collections;
using UnityEngine;

public class TWSongSamplePlayerModel : AbstractCoLoadableModel, SongSamplePlayerModel
{
	private SongModel m_song;
	private AudioClip m_songAudio;
	private SongSamplePlayState m_playState;

	public SongModel Song
	{
		get { return m_song; }
	}

	public AudioClip SongAudio
	{
		get { return m_songAudio; }
	}

	public SongSamplePlayState PlayState
	{
		get { return m_playState; }
	}

	public void PlaySongSample(SongModel song)
	{
		// Stopping the coroutines first keeps an earlier sample's download from finishing after
		// the switch and overwriting m_songAudio.
		StopAllCoroutines();

		Unload();

		m_song = song;
		Load();
	}

	public void PauseSongSample()
	{
		if (m_playState == SongSamplePlayState.PLAYING)
		{
			UpdatePlayState(SongSamplePlayState.PAUSED);
		}
	}

	public void StopSongSample()
	{
		if (m_playState != SongSamplePlayState.STOPPED)
		{
			UpdatePlayState(SongSamplePlayState.STOPPED);
		}
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		NetworkAccessModel networkAccessModel = ServiceLocator.Get.GetService<NetworkAccessModel>();
		// Without a reachable network, the load fails at once with a NETWORK error and no request
		// is made.
		if (!networkAccessModel.IsInternetReachable)
		{
			LoadFail(ErrorType.NETWORK, "No connection");
			yield break;
		}

		string url = m_song.StreamingSampleUrl;
		WWW www = new WWW(url);

		AudioClip songAudio = www.GetAudioClip(false);

		// The loop is left when the download has finished with an error, or as soon as the clip
		// can start playing, even before the download completes.
		while (true)
		{
			if (www.isDone && www.error != null)
			{
				songAudio = null;
				break;
			}

			if (songAudio != null && songAudio.isReadyToPlay)
			{
				break;
			}

			yield return new WaitForEndOfFrame();
		}

		// The error is checked again here because it takes priority over a clip object that was
		// created anyway.
		if (www.error != null)
		{
			LoadFail(ErrorType.NETWORK, www.error);
		}
		else if (songAudio != null)
		{
			m_songAudio = songAudio;
			LoadSuccess();

			// Playback state switches to PLAYING only after LoadSuccess has been reported.
			UpdatePlayState(SongSamplePlayState.PLAYING);
		}
		else
		{
			LoadFail(ErrorType.NETWORK, "Failed to load audio clip");
		}
	}

	/// <summary>
	/// The state is set directly instead of through UpdatePlayState, so unloading sends no
	/// play-state notification.
	/// </summary>
	protected override void DoUnload()
	{
		m_songAudio = null;
		m_playState = SongSamplePlayState.STOPPED;
	}

	private void UpdatePlayState(SongSamplePlayState playState)
	{
		if (playState != m_playState)
		{
			m_playState = playState;
			NotificationBus.Get.Dispatch(LLNotifications.SONG_SAMPLE_PLAY_STATE);
		}
	}
}
