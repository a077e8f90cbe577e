/// <summary>
/// Registration unit with a group number. Given a loader, it registers or unregisters services in a
/// locator and fetches typed services from one.
/// </summary>
public interface ServiceRegistration {
    int RegistrationGroup { get; }
    void SetServiceRegistration(ServiceLoader loader);
    void RegisterService(ServiceLocator toLocator);
    bool UnregisterService(ServiceLocator toLocator);
    ServiceType GetService<ServiceType>(ServiceLocator serviceLocator) where ServiceType : class;
}
