/// <summary>
/// Star model extended with a settable points total.
/// </summary>
public interface ScoreModel : SongStarsModel {
    int Points { get; set; }
}
