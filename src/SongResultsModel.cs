/// <summary>
/// Co-loadable results for a song, covering region ranks, score, location, whether the player needs
/// a handle, and retrying the song.
/// </summary>
public interface SongResultsModel : CoLoadableModel
{
    bool PlayerNeedsHandle { get; }
    RegionRankModel RankForRegion(string regionType);
    SongModel Song { get; }
    GamePlayModel GamePlayModel { get; }
    ScoreModel Score { get; }
    CurrentLocationModel CurrentLocationModel { get; }
    void RetrySong();
}
