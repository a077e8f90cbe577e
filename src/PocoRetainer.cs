using System.Collections.Generic;

/// <summary>
/// Keeps references to the retained objects until they are released.
/// </summary>
public class PocoRetainer<T> : ObjectRetainer<T>
{
	private List<T> m_retained = new List<T>();

	public void Retain(T o)
	{
		m_retained.Add(o);
	}

	public void Release(T o)
	{
		m_retained.Remove(o);
	}
}
