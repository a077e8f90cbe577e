/// <summary>
/// A service reply's payload together with the error the reply reported, if any.
/// </summary>
public class TWServiceResponse<T> : CapturesErrors where T : new()
{
	private T m_payload = new T();
	private string m_error;
	private ErrorType m_errorType;

	public T Payload
	{
		get { return m_payload; }
	}

	public bool IsError
	{
		get { return m_error != null; }
	}

	public string Error
	{
		get { return m_error; }
	}

	public ErrorType ErrorType
	{
		get { return m_errorType; }
	}

	public void SetError(string error, ErrorType type)
	{
		m_error = error;
		m_errorType = type;
	}
}
