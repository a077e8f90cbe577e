/// <summary>
/// Registers TService, answered by the service registered for TTarget.
/// </summary>
public class ProxyServiceRegistration<TService, TTarget> : AbstractServiceRegistration<TService>
	where TService : class
	where TTarget : class
{
	public override ServiceType GetService<ServiceType>(ServiceLocator serviceLocator)
	{
		return serviceLocator.GetService<TTarget>() as ServiceType;
	}
}
