/// <summary>
/// Looks up a string by its tag.
/// </summary>
public interface LocalizationService
{
    string GetString(string tag);
}
