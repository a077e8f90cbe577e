using UnityEngine;

/// <summary>
/// Scene pool of copies of its prefabs, taken in turn; deleted copies are parked under this object
/// and handed out again.
/// </summary>
public abstract class GenericObjectPoolComponent<T> : MonoBehaviour, ObjectPool<T> where T : Component, Activatable
{
	public T[] m_prefabs;

	private ComponentPool m_pool;

	private ComponentPool Pool
	{
		get
		{
			if (m_pool == null)
			{
				m_pool = new ComponentPool(this);
			}
			return m_pool;
		}
	}

	public T GetInstance()
	{
		return Pool.GetInstance();
	}

	public int NumNewCalls
	{
		get { return Pool.NumNewCalls; }
	}

	public int NumGetCalls
	{
		get { return Pool.NumGetCalls; }
	}

	public int NumReuseGetCalls
	{
		get { return Pool.NumReuseGetCalls; }
	}

	public void DestroyPool()
	{
		Pool.DestroyPool();
	}

	/// <summary>
	/// Runs on every copy handed out, new or reused.
	/// </summary>
	protected virtual void InitInstance(object o)
	{
	}

	private class PrefabFactory : ObjectFactory<T>
	{
		private GenericObjectPoolComponent<T> m_owner;
		private int m_next;

		public PrefabFactory(GenericObjectPoolComponent<T> owner)
		{
			m_owner = owner;
		}

		public T GetInstance()
		{
			T prefab = m_owner.m_prefabs[m_next++ % m_owner.m_prefabs.Length];
			return (T)Instantiate(prefab);
		}
	}

	private class ComponentPool : GenericObjectPool<T>
	{
		private GenericObjectPoolComponent<T> m_owner;

		public ComponentPool(GenericObjectPoolComponent<T> owner)
			: base(new PrefabFactory(owner), new UnityComponentRetainer<T>(owner.transform))
		{
			m_owner = owner;
			PoolObjects = true;
		}

		protected override void InitInstance(object o)
		{
			m_owner.InitInstance(o);
		}
	}
}
