/// <summary>
/// An error or message shown in an alert; the same record as a song download error.
/// </summary>
public class TWSError : SongDownloadError
{
	public TWSError(ErrorType errorType, string message) : base(errorType, message)
	{
	}
}
