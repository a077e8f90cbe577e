using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The app's service registry: one ServiceRegistration per service type, asked for the service on
/// each GetService. It lives on its own GameObject kept across scenes, which also runs coroutines
/// for objects that are not behaviours.
/// </summary>
public class ServiceLocator : MonoBehaviour
{
	private static ServiceLocator s_instance;

	private Dictionary<Type, ServiceRegistration> m_registrations = new Dictionary<Type, ServiceRegistration>();

	public static ServiceLocator Get
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("ServiceLocator");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<ServiceLocator>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// A later registration for the same type replaces the earlier one.
	/// </summary>
	public void SetRegistration(Type serviceType, ServiceRegistration registration)
	{
		m_registrations[serviceType] = registration;
	}

	/// <summary>
	/// Removes the entry only while it still belongs to this registration.
	/// </summary>
	public bool RemoveRegistration(Type serviceType, ServiceRegistration registration)
	{
		ServiceRegistration current;
		return m_registrations.TryGetValue(serviceType, out current) && current == registration
			&& m_registrations.Remove(serviceType);
	}

	/// <summary>
	/// A type with no registration is answered by the first scene object that is one (AppController
	/// by the main app presenter, UIManager), else null.
	/// </summary>
	public T GetService<T>() where T : class
	{
		ServiceRegistration registration;
		if (m_registrations.TryGetValue(typeof(T), out registration))
		{
			return registration.GetService<T>(this);
		}
		return FindObjectOfType(typeof(T)) as T;
	}
}
