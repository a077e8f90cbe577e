using System;

/// <summary>
/// Model with a load lifecycle; IsExpired turns true once TTL minutes have passed since
/// LastSuccessfulLoadTime, and Reload is required after that.
/// </summary>
public interface LoadableModel : Model
{
	event EventHandler LoadSucceeded;
	event EventHandler LoadFailed;
	
	bool IsLoaded { get; }
	bool IsExpired { get; }
	float LastSuccessfulLoadTime { get; }
	
	/* TTL (in minutes) after which reload is required */
	float TTL { get; }
	
	/* for enum based error */
	bool IsError { get; }
	/// <summary>
	/// ErrorType and ErrorMessage only mean something while IsError is true.
	/// </summary>
	ErrorType ErrorType { get; }
	string ErrorMessage { get; }
	
	void Load();
	/// <summary>
	/// Returns whether a load in progress was actually cancelled.
	/// </summary>
	bool CancelLoad();
	void Reload();
	void Unload();
}
