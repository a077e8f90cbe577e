using UnityEngine;

/// <summary>
/// Makes objects by copying a prototype.
/// </summary>
public class GenericPrototypeObjectFactory<T> : ObjectFactory<T> where T : class, Activatable
{
	private T m_prototype;

	public GenericPrototypeObjectFactory(T prototype)
	{
		m_prototype = prototype;
	}

	public T GetInstance()
	{
		return Object.Instantiate((Object)(object)m_prototype) as T;
	}
}
