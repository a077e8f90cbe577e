/*
 * Format that tries to parse a TextReader into a typed LoadResult and returns a success flag.
 */
using System.IO;

public interface SongGamePlayDataFormat {
	bool TryParse<T>(TextReader reader, LoadResult<T> result) where T : class;
}
