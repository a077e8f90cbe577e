/// <summary>
/// Registers itself as the ProductInfoService, answering the first product name set.
/// </summary>
public class DeviceProductInfoServiceRegistration : AbstractServiceRegistration<ProductInfoService>, ProductInfoService
{
	private string[] m_productNames;

	public DeviceProductInfoServiceRegistration SetProductName(string[] productNames)
	{
		m_productNames = productNames;
		return this;
	}

	public string GetProductName()
	{
		return m_productNames[0];
	}

	public override ServiceType GetService<ServiceType>(ServiceLocator serviceLocator)
	{
		return this as ServiceType;
	}
}
