/// <summary>
/// Registration of one service type with the locator; a subclass says how the service is answered.
/// </summary>
public abstract class AbstractServiceRegistration<TService> : ServiceRegistration
	where TService : class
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

	public abstract ServiceType GetService<ServiceType>(ServiceLocator serviceLocator) where ServiceType : class;
}
