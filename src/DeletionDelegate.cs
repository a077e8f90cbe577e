/// <summary>
/// Single parameterless Delete callback with no return value.
/// </summary>
public interface DeletionDelegate {
    void Delete();
}
