/// <summary>
/// Holds the active presenter id and answers whether a given presenter id is active.
/// </summary>
public interface ScreenSetModel : Model
{
    string ActivePresenterId { get; set; }
    bool IsPresenterActive(string presenterId);
}
