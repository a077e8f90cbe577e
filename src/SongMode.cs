/// <summary>
/// Song modes None, Lyric and Beat, at ordinals 0 to 2.
/// </summary>
public enum SongMode {
    None, Lyric, Beat
}
