/// <summary>
/// Generic retain and release pair for objects of type T.
/// </summary>
public interface ObjectRetainer<T>
{
	void Retain( T o );
	void Release( T o );
}
