/// <summary>
/// Pairs an error category with a message for a failed purchase verification; both are set only in
/// the constructor.
/// </summary>
public class PurchaseVerificationError : Model
{
	public PurchaseVerificationError(ErrorType errorType, string message)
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
