/*
 * Lyric line with integer timing, screen index, position, map tiles, parts, text and a settable
 * cleared flag.
 */
using UnityEngine;

public interface ILyric {
    int StartTime { get; }
    int EndTime { get; }
    int Duration { get; }
    int Screen { get; }
    Vector3 Position { get; }
    int[] MapTiles { get; }
    IPart[] Parts { get; }
    string Text { get; }
    bool Cleared { get; set; }
}
