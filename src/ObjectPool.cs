/// <summary>
/// Pool contract that counts new, get and reuse-get calls, adds pool destruction, and provides a
/// separate hook for delete notifications.
/// </summary>
public interface ObjectPoolStats<T>
{
	void DeleteCalled( T obj );
}

public interface ObjectPool<T>: ObjectFactory<T> where T : class, Activatable
{
	int NumNewCalls { get; }
	int NumGetCalls { get; }
	int NumReuseGetCalls { get; }	
	void DestroyPool();
}
