/// <summary>
/// Tracks whether the game server can be reached; network code reports errors through
/// UpdateForError.
/// </summary>
public interface NetworkAccessModel : CoLoadableModel
{
    /**
	 * Pings Server to check if it's reachable since server pings clients often to check if native app is running.
	 * @return true if the server is reachable and sets flag appropriately.
	 * @return false if the server is not reachable and sets the flag appropriately.
	 */
    bool CheckAndUpdateLLServerReachability();
    /**
	 * Returns true if a server check has been made and the server was available.
     * Once the server has been found "Reachable" after a ping the value is cached.
	 * @return Value set for if the Server is reachable.
	 */
    bool IsInternetReachable { get; }
    /**
     * This method should be called by the controller which handles upe events.
     */
    void TWSReachable();
    /**
     * This method should be called by network code to alert the model to an error so that the model can determine 
     * if connectivity to server is unavailable. 
     * @param value error code indicated by @enum Network access model 
     */
    void UpdateForError(ErrorType type);

}
