/*
 * Reads song data from a TextReader through ReadTo, which returns a bool, and exposes the gameplay
 * data, length and error state.
 */
using System.IO;
public interface SongDataParser {
	bool ReadTo(SongModel song, TextReader reader);
	SongGamePlayData GamePlayData { get; }
	float SongLength { get; }
	bool IsError { get; }
	string Error { get; }
}
