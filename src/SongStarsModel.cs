/// <summary>
/// Model with a settable integer star count.
/// </summary>
public interface SongStarsModel : Model {
    int Stars { get; set; }
}
