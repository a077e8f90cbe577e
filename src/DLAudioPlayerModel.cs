/*
 * Time-providing song audio player with a settable clip, playback controls, and stopped, playing
 * or paused state.
 */
using UnityEngine;


public interface DLAudioPlayerModel : DLTimeProvider
{
	DLAudioPlayerState State { get; }
	AudioClip SongClip { get; set; }

	void RestartAudio();
	void PlayAudio();
	void PauseAudio(bool tf);
	void StopAudio();
	bool IsPlaying { get; }
	bool IsAudioPlaying { get; }
	bool IsSongComplete { get; }
}
