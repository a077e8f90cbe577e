/// <summary>
/// Model holding a settable song for credits.
/// </summary>
public interface SongCreditsModel : Model {
	SongModel Song { get; set; }
}
