using UnityEngine;

/// <summary>
/// A scene component that registers, on Awake, the TService component on its own GameObject.
/// </summary>
public class GenericMBServiceRegistration<TService> : MonoBehaviour, ServiceRegistration
	where TService : class
{
	public int RegistrationGroup
	{
		get { return 0; }
	}

	void Awake()
	{
		RegisterService(ServiceLocator.Get);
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
		return GetComponent(typeof(TService)) as ServiceType;
	}
}
