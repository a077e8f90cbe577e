/// <summary>
/// One dispatched notification, handed to each listener; Body is whatever the sender attached.
/// </summary>
public class Notification
{
	private object m_body;

	public Notification(object body)
	{
		m_body = body;
	}

	public object Body
	{
		get { return m_body; }
	}
}
