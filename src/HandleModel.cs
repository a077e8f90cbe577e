/// <summary>
/// The player's handle; Handle is an empty string rather than null when no handle is stored.
/// </summary>
public interface HandleModel : CoLoadableModel
{
	/**
	 * True if there is a known handle set.
	 */
	bool HasHandle { get;}

	/**
	 * Returns true if the handle is for testing purposes only.
	 */
	bool IsHandleTemp {get;}

	/**
	 * The current handle or "" if there is no stored handle.
	 */
	string Handle {get;}

	/**
	 * Update the player's handle.
	 */
	void UpdateHandle(string newHandle);
}
