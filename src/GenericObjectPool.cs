using System.Collections.Generic;

/// <summary>
/// Hands out objects from its factory. With PoolObjects on, a handed-out object's Delete passivates
/// it and parks it with the retainer, and the next GetInstance reuses it instead of making a new one.
/// </summary>
public class GenericObjectPool<T> : ObjectPool<T> where T : class, Activatable
{
	private ObjectFactory<T> m_factory;
	private ObjectRetainer<T> m_retainer;
	private List<T> m_instances = new List<T>();
	private Stack<T> m_free = new Stack<T>();
	private bool m_poolObjects;
	private int m_numNewCalls;
	private int m_numGetCalls;
	private int m_numReuseGetCalls;

	public GenericObjectPool(ObjectFactory<T> factory, ObjectRetainer<T> retainer)
	{
		m_factory = factory;
		m_retainer = retainer;
	}

	public bool PoolObjects
	{
		set { m_poolObjects = value; }
	}

	public int NumNewCalls
	{
		get { return m_numNewCalls; }
	}

	public int NumGetCalls
	{
		get { return m_numGetCalls; }
	}

	public int NumReuseGetCalls
	{
		get { return m_numReuseGetCalls; }
	}

	public T GetInstance()
	{
		m_numGetCalls++;
		T o;
		if (m_free.Count > 0)
		{
			m_numReuseGetCalls++;
			o = m_free.Pop();
			m_retainer.Release(o);
		}
		else
		{
			m_numNewCalls++;
			o = m_factory.GetInstance();
			if (m_poolObjects)
			{
				m_instances.Add(o);
				o.DeletionDelegate = new ReturnToPool(this, o);
			}
			ConfigureNewInstance(o);
		}
		o.Activate();
		InitInstance(o);
		return o;
	}

	/// <summary>
	/// Destroys the parked objects; those still handed out are left to destroy themselves on Delete.
	/// </summary>
	public virtual void DestroyPool()
	{
		foreach (T o in m_instances)
		{
			o.DeletionDelegate = null;
		}
		foreach (T o in m_free)
		{
			m_retainer.Release(o);
			o.Delete();
		}
		m_instances.Clear();
		m_free.Clear();
	}

	/// <summary>
	/// Runs on every object handed out, new or reused.
	/// </summary>
	protected virtual void InitInstance(object o)
	{
	}

	/// <summary>
	/// Runs once on each object the factory makes.
	/// </summary>
	protected virtual void ConfigureNewInstance(object o)
	{
	}

	private class ReturnToPool : DeletionDelegate
	{
		private GenericObjectPool<T> m_pool;
		private T m_object;

		public ReturnToPool(GenericObjectPool<T> pool, T o)
		{
			m_pool = pool;
			m_object = o;
		}

		public void Delete()
		{
			m_object.Passivate();
			m_pool.m_retainer.Retain(m_object);
			m_pool.m_free.Push(m_object);
		}
	}
}
