/// <summary>
/// Model that builds a service request for a health check.
/// </summary>
public interface TWServiceHealthCheckModel : Model {
    ServiceRequest CreateHealthCheckRequest();
}
