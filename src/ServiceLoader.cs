using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a scene's service registrations in DoSetFactoryServiceRegistrations and registers them
/// with the ServiceLocator. AppStartup runs the startup scene's loader; a loader in a scene opened
/// after the app has started runs itself on Start.
/// </summary>
public abstract class ServiceLoader : MonoBehaviour
{
	private List<ServiceRegistration> m_registrations = new List<ServiceRegistration>();

	void Start()
	{
		if (AppStartup.APP_STARTED)
		{
			LoadServices(true);
		}
	}

	public void AddServiceRegistration(ServiceRegistration registration)
	{
		m_registrations.Add(registration);
	}

	/// <summary>
	/// With lazy false every service is created now; otherwise each is created when first asked for.
	/// </summary>
	public void LoadServices(bool lazy)
	{
		m_registrations.Clear();
		DoSetFactoryServiceRegistrations();

		ServiceLocator locator = ServiceLocator.Get;
		foreach (ServiceRegistration registration in m_registrations)
		{
			registration.RegisterService(locator);
		}
		if (!lazy)
		{
			foreach (ServiceRegistration registration in m_registrations)
			{
				registration.GetService<object>(locator);
			}
		}
	}

	protected virtual void DoSetFactoryServiceRegistrations()
	{
	}
}
