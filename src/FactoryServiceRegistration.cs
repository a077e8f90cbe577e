using System;
using UnityEngine;

/// <summary>
/// Registers TService, answered by one TImpl made when first asked for: a component on the
/// locator's GameObject when TImpl is a MonoBehaviour, else a new object. An IService gets its Init;
/// ConfigureService lets a subclass set the new service up.
/// </summary>
public class FactoryServiceRegistration<TService, TImpl> : ServiceRegistration
	where TService : class
	where TImpl : class, TService, new()
{
	private TService m_service;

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
		if (m_service == null)
		{
			object service = typeof(MonoBehaviour).IsAssignableFrom(typeof(TImpl))
				? typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(typeof(TImpl))
					.Invoke(serviceLocator.gameObject, null)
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
