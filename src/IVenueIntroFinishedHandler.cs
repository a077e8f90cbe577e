/// <summary>
/// Parameterless callback, OnVenueIntroFinished, with no return value.
/// </summary>
public interface IVenueIntroFinishedHandler {
	void OnVenueIntroFinished();
}
