/// <summary>
/// Sample player states, with STOPPED at ordinal 0, then PLAYING and PAUSED.
/// </summary>
public enum SongSamplePlayState
{
    STOPPED,
    PLAYING,
    PAUSED
}
