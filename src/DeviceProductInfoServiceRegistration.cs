/// <summary>
/// Registers itself as the ProductInfoService, answering the first product name set.
/// </summary>
public class DeviceProductInfoServiceRegistration : ServiceRegistration, ProductInfoService
{
	private string[] m_productNames;

	public int RegistrationGroup
	{
		get { return 0; }
	}

	public DeviceProductInfoServiceRegistration SetProductName(string[] productNames)
	{
		m_productNames = productNames;
		return this;
	}

	public string GetProductName()
	{
		return m_productNames[0];
	}

	public void SetServiceRegistration(ServiceLoader loader)
	{
		loader.AddServiceRegistration(this);
	}

	public void RegisterService(ServiceLocator toLocator)
	{
		toLocator.SetRegistration(typeof(ProductInfoService), this);
	}

	public bool UnregisterService(ServiceLocator toLocator)
	{
		return toLocator.RemoveRegistration(typeof(ProductInfoService), this);
	}

	public ServiceType GetService<ServiceType>(ServiceLocator serviceLocator) where ServiceType : class
	{
		return this as ServiceType;
	}
}
