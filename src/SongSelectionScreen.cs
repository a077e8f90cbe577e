/// <summary>
/// Singleton place with the name "song_selection", reached through the static PLACE instance.
/// </summary>
public class SongSelectionScreen : Place {

  protected SongSelectionScreen() : base("song_selection") {}

  public static readonly SongSelectionScreen PLACE = new SongSelectionScreen();

}
