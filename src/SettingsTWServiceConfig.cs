using System;

/// <summary>
/// Service address from the TW_SERVICE_URL environment variable, else the game server stand-in on
/// this machine.
/// </summary>
public class SettingsTWServiceConfig : TWServiceConfig
{
	private const string DEFAULT_SERVICE_URL = "http://127.0.0.1:8642/";

	public string ServiceUrl
	{
		get { return Environment.GetEnvironmentVariable("TW_SERVICE_URL") ?? DEFAULT_SERVICE_URL; }
	}
}
