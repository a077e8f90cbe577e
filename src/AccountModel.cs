			

/// <summary>
/// Contract for an account model that loads, co-loads and exposes a UUID string.
/// </summary>
public interface AccountModel : CoLoadableModel, LoadableModel, Model
{
	string UUID { get; }
}
