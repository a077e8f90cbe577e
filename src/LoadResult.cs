/// <summary>
/// Load outcome; it counts as loaded exactly when LoadedObject is non-null, with optional error
/// text.
/// </summary>
public class LoadResult<T> where T : class
{
	public LoadResult()
	{
	}

	public bool IsLoaded
	{
		get { return LoadedObject != null;  }
	}

	public T LoadedObject
	{
		get;
		set;
	}

	public string ErrorMessage
	{
		get;
		set;
	}
}
