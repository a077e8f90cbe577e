/// <summary>
/// Factory producing instances of an Activatable reference type T.
/// </summary>
public interface ObjectFactory<T> where T : class, Activatable
{
	T GetInstance();
}
