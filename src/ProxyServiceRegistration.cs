/// <summary>
/// Registers TService, answered by the service registered for TTarget.
/// </summary>
public class ProxyServiceRegistration<TService, TTarget> : ServiceRegistration
	where TService : class
	where TTarget : class
{
	public int RegistrationGroup
	{
		get { return 0; }
	}

	public void SetServiceRegistration(ServiceLoader loader)
	{
		loader.AddServiceRegistration(this);
	}

	public void RegisterService(ServiceLocator toLocator)
	{
		toLocator.SetRegistration(typeof(TService), this);
	}

	public bool UnregisterService(ServiceLocator toLocator)
	{
		return toLocator.RemoveRegistration(typeof(TService), this);
	}

	public ServiceType GetService<ServiceType>(ServiceLocator serviceLocator) where ServiceType : class
	{
		return serviceLocator.GetService<TTarget>() as ServiceType;
	}
}
