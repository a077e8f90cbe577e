/// <summary>
/// View exposing a PackedSprite through LoadingCircle.
/// </summary>
public interface HasLoadingScreenView: View {
	PackedSprite LoadingCircle { get; }	
}
