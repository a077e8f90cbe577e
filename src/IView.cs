/// <summary>
/// Marker of the older views of the lyric game scene.
/// </summary>
public interface IView {
}
