using UnityEngine;

/// <summary>
/// Plays the song clip on this object's AudioSource; its play time is the game's clock.
/// </summary>
public class DLAudioSourceAudioPlayerModel : MonoBehaviour, DLAudioPlayerModel {
	private DLAudioPlayerState m_state = DLAudioPlayerState.STOPPED;

	public AudioClip SongClip { get; set; }

	public DLAudioPlayerState State {
		get { return m_state; }
	}

	public float PlayTime {
		get { return audio.time; }
	}

	public float Speed {
		get { return 1F; }
	}

	public void PlayAudio() {
		audio.clip = SongClip;
		audio.Play();
		m_state = DLAudioPlayerState.PLAYING;
	}

	public void RestartAudio() {
		audio.Stop();
		PlayAudio();
	}

	/// <summary>
	/// Resuming plays on from where the audio was paused.
	/// </summary>
	public void PauseAudio(bool tf) {
		if (tf) {
			audio.Pause();
			m_state = DLAudioPlayerState.PAUSED;
		} else {
			audio.Play();
			m_state = DLAudioPlayerState.PLAYING;
		}
	}

	public void StopAudio() {
		audio.Stop();
		m_state = DLAudioPlayerState.STOPPED;
	}

	public bool IsPlaying {
		get { return m_state == DLAudioPlayerState.PLAYING; }
	}

	public bool IsAudioPlaying {
		get { return audio.isPlaying; }
	}

	/// <summary>
	/// The audio stopped by itself while the player was playing, i.e. the clip ran out.
	/// </summary>
	public bool IsSongComplete {
		get { return IsPlaying && !audio.isPlaying; }
	}
}
