/*
 * Song data covering identity and credits, float length and settable difficulty. It also holds
 * arrays of lyrics, beats and tempo entries, plus a thumbnail and an audio path.
 */
using UnityEngine;

public interface ISong {
    int SongId { get; }
    string Artist { get; }
    string Album { get; }
    string Title { get; }
    string Credits { get; }
    float Length { get; }
    DifficultyLevel Difficulty { get; set; }
    ILyric[] Lyrics { get; }
    IBeat[] Beats { get; }
    IBpm[] Bpms { get; }
    Texture2D Thumbnail { get; }
    string AudioPath { get; }
}
