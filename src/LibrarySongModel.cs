/*
 * Library song with scores, stars, length and an audio file. It also has coroutines that load
 * audio and typed gameplay data into a LoadResult.
 */
using System.Collections;
using System.IO;
using UnityEngine;
public interface LibrarySongModel : SongModel {
    FSSongScores SongScores { get; set; }
    int TotalStars { get; }
    float Length { get; set; }
    FileInfo SongAudioFile { get; set; }
    IEnumerator LoadAudio(LoadResult<AudioClip> result);
    IEnumerator LoadGameplayData<T>(LoadResult<T> result) where T : class;
}
