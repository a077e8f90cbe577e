/// <summary>
/// Checks the game server with a healthCheck request, which any reply answers.
/// </summary>
public class PingTWServiceHealthCheckModel : TWServiceHealthCheckModel
{
	public static string HEALTH_CHECK = "healthCheck";

	public ServiceRequest CreateHealthCheckRequest()
	{
		return new HealthCheckRequest(new TWRequestBuilder(HEALTH_CHECK).Execute());
	}
}
