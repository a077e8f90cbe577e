using UnityEngine;

/// <summary>
/// Parks retained components under a parent transform; releasing takes them out again.
/// </summary>
public class UnityComponentRetainer<T> : ObjectRetainer<T>
{
	private Transform m_parent;

	public UnityComponentRetainer(Transform parent)
	{
		m_parent = parent;
	}

	public void Retain(T o)
	{
		((Component)(object)o).transform.parent = m_parent;
	}

	public void Release(T o)
	{
		((Component)(object)o).transform.parent = null;
	}
}
