/*
 * Plays, pauses and stops song samples, and exposes the state, the current song and its audio
 * clip.
 */
using UnityEngine;


public interface SongSamplePlayerModel : CoLoadableModel
{
    SongSamplePlayState PlayState { get; }
    SongModel Song { get; }
    AudioClip SongAudio { get; }

    void PlaySongSample(SongModel song);
    void PauseSongSample();
    void StopSongSample();
}
