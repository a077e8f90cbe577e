/// <summary>
/// Null-object model: the one instance stands for "no model".
/// </summary>
public class NoModel : Model {
    public static readonly NoModel INSTANCE = new NoModel();
}
