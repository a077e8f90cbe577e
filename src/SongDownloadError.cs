/// <summary>
/// Pairs an error category with a message for a failed song download; song models publish it on the
/// notification bus.
/// </summary>
public class SongDownloadError : Model
{
	public SongDownloadError(ErrorType errorType, string message)
	{
		m_message = message;
		m_errorType = errorType;
	}

	public string Message
	{
		get { return m_message; }
	}

	public ErrorType ErrorType
	{
		get { return m_errorType; }
	}

	private string m_message;
	private ErrorType m_errorType;
}
