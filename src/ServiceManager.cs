/*
 * Registry of service components, filled by the first instance's Awake and kept across scene
 * loads. Lookups go through a static accessor.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServiceManager : MonoBehaviour 
{	
	public MonoBehaviour[] services;

	private Dictionary<System.Type, IService> _services;
	private static ServiceManager _instance;
	
	public static bool Initialized
	{
		get { return _instance != null; }
	}
	
	private static Dictionary<System.Type, IService> Services
	{
		get { return _instance._services; }
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			// Later instances skip this block and register nothing. The static lookup reaches only
			// this first instance's dictionary.
			DontDestroyOnLoad(gameObject);
			_services = new Dictionary<System.Type, IService>();

			// Add all the services to the registry of services
			foreach (MonoBehaviour mb in services)
			{
				// The key is the concrete runtime type, so GetService finds a service only by that
				// exact class, not by a base class or interface. A second component of the same
				// class makes Add throw.
				System.Type t = mb.GetType(); 
				_services.Add(t, (IService) mb);
                (mb as IService).Init();
			}
			
           // Set only after every Init has returned, so Initialized stays false while registration
           // runs. Calling GetService before this line dereferences a null instance.
           _instance = this;
		}
	}
	
	void Start()
	{

	}
	
	public static ServiceType GetService<ServiceType>() where ServiceType : class, IService
	{
		return (Services.ContainsKey(typeof(ServiceType)) ? 
			    Services[typeof(ServiceType)] : null) as ServiceType;
	}
}
