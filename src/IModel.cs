/// <summary>
/// Marker of the older models of the lyric game scene.
/// </summary>
public interface IModel {
}
