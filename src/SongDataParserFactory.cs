/// <summary>
/// Creates song data parser instances.
/// </summary>
public interface SongDataParserFactory {
	SongDataParser NewParserInstance ();
}
