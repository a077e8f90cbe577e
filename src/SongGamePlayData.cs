/// <summary>
/// Gameplay data that can report its format as a string.
/// </summary>
public interface SongGamePlayData {
	string Format ();
}
