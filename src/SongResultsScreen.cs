/// <summary>
/// Singleton place with the name "song_results"; the protected constructor makes PLACE the only
/// instance.
/// </summary>
public class SongResultsScreen : Place {

  protected SongResultsScreen() : base("song_results") {}

  public static readonly SongResultsScreen PLACE = new SongResultsScreen();

}
