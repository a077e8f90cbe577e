/// <summary>
/// A ping of the game server: only a transport error makes it fail, whatever the reply says.
/// </summary>
public class HealthCheckRequest : ServiceRequest
{
	public HealthCheckRequest(ServiceRequestContent req) : base(req)
	{
	}

	protected override void HandleResponse(ServiceRequestContent req)
	{
	}
}
