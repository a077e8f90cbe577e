/// <summary>
/// Holds one region's rank and score for a song and difficulty; ToString prints type, name, rank
/// and score but leaves out song and difficulty.
/// </summary>
public class RegionRankModel : Model {
  public SongModel Song { get; set; }
  public DifficultyLevelModel DifficultyLevel { get; set; }
  public string RegionType { get; set; }
  public string RegionName { get; set; }
  public int Rank { get; set; }
  public int Score { get; set; }

  public override string ToString() {
    return "RegionRankModel[type=" + RegionType + ", name=" + RegionName + ", Rank=" + Rank +
           ", Score=" + Score + "]";
  }
}
