/// <summary>
/// Destroys a pooled object for good: it is taken from its pool's care, then deleted.
/// </summary>
public static class ActivatableUtil
{
	public static void Destroy(Activatable o)
	{
		o.DeletionDelegate = null;
		o.Delete();
	}
}
