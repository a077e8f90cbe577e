/// <summary>
/// Callback that receives the sprite animation which has finished.
/// </summary>
public interface ISpriteAnimationFinishedHandler {
	void OnSpriteAnimationFinished(SpriteAnimation sprite);
}
