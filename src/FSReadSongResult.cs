/// <summary>
/// Holds a single loaded library song, and Reset sets it back to null so the object can be reused.
/// </summary>
public class FSReadSongResult {
  public FSReadSongResult() {}
  
  public LibrarySongModel Song { get; set; }

  public void Reset() { Song = null; }
}
