/// <summary>
/// Base address for building service URLs.
/// </summary>
public interface TWServiceConfig
{
	/**
	 * The base address of the web services.
	 * It ends with a trailing slash and does not include the current version or service names.
	 * This is used to build the actual service call URIs.
	 */
	string ServiceUrl { get; }
}
