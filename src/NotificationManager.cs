using System.Collections.Generic;

/// <summary>
/// Dispatches notifications keyed by an enum value to the listeners registered for that value.
/// </summary>
public class NotificationManager
{
	private Dictionary<object, List<NotificationTypeListener>> m_listeners = new Dictionary<object, List<NotificationTypeListener>>();

	public void RegisterListener<T>(T type, NotificationTypeListener l)
	{
		List<NotificationTypeListener> listeners;
		if (!m_listeners.TryGetValue(type, out listeners))
		{
			listeners = new List<NotificationTypeListener>();
			m_listeners[type] = listeners;
		}
		listeners.Add(l);
	}

	public void RemoveListener<T>(T type, NotificationTypeListener l)
	{
		List<NotificationTypeListener> listeners;
		if (m_listeners.TryGetValue(type, out listeners))
		{
			listeners.Remove(l);
		}
	}

	public void Dispatch<T>(T type)
	{
		Dispatch(type, null);
	}

	/// <summary>
	/// Listeners are called from a copy, so one may add or remove listeners while it runs.
	/// </summary>
	public void Dispatch<T>(T type, object body)
	{
		List<NotificationTypeListener> listeners;
		if (m_listeners.TryGetValue(type, out listeners))
		{
			Notification n = new Notification(body);
			foreach (NotificationTypeListener l in listeners.ToArray())
			{
				l(n);
			}
		}
	}
}
