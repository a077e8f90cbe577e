/// <summary>
/// Model of the screens that show no data.
/// </summary>
public class DefaultModel : Model {
}
