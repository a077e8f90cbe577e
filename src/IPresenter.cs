/// <summary>
/// Marker of the older presenters of the lyric game scene.
/// </summary>
public interface IPresenter {
}
