using UnityEngine;

/// <summary>
/// Registers TService, answered by one TImpl made when first asked for: a component on the
/// locator's GameObject when TImpl is a MonoBehaviour, else a new object. An IService gets its Init;
/// ConfigureService lets a subclass set the new service up.
/// </summary>
public class FactoryServiceRegistration<TService, TImpl> : AbstractServiceRegistration<TService>
	where TService : class
	where TImpl : class, TService, new()
{
	private TService m_service;

	public override ServiceType GetService<ServiceType>(ServiceLocator serviceLocator)
	{
		if (m_service == null)
		{
			object service = typeof(MonoBehaviour).IsAssignableFrom(typeof(TImpl))
				? serviceLocator.gameObject.AddComponent(typeof(TImpl))
				: new TImpl();
			if (service is IService)
			{
				((IService)service).Init();
			}
			m_service = (TService)ConfigureService(service);
		}
		return m_service as ServiceType;
	}

	protected virtual object ConfigureService(object service)
	{
		return service;
	}
}
