/// <summary>
/// Hands out a new LL2SongDataParser for every request, so no parser state is shared.
/// </summary>
public class LL2SongDataParserFactory : SongDataParserFactory {
	public SongDataParser NewParserInstance () {
		return new LL2SongDataParser();
	}
}
