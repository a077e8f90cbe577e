/// <summary>
/// Contract for supplying the app's version name as a string.
/// </summary>
public interface VersionService {
    string GetVersionName();
}
