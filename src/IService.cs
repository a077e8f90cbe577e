/// <summary>
/// Service with a single parameterless Init entry point.
/// </summary>
public interface IService {
    void Init();
}
