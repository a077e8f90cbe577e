using UnityEngine;

/// <summary>
/// Scene marker for a control: the first read of ManagedObject makes a copy of the prefab under this
/// object, at its position, and configures it; Delete destroys the copy.
/// </summary>
public abstract class PrefabGenericObjectPlacement<T> : MonoBehaviour, GenericObjectPlacement<T> where T : Component
{
	public T m_prefab;

	private T m_managedObject;

	public T ManagedObject
	{
		get
		{
			if (m_managedObject == null)
			{
				m_managedObject = (T)Instantiate(m_prefab);
				m_managedObject.transform.parent = transform;
				m_managedObject.transform.localPosition = Vector3.zero;
				ConfigureObject(m_managedObject);
			}
			return m_managedObject;
		}
	}

	protected virtual void ConfigureObject(object o)
	{
	}

	public void Delete()
	{
		if (m_managedObject != null)
		{
			Destroy(m_managedObject.gameObject);
			m_managedObject = null;
		}
	}
}
