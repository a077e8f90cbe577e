/// <summary>
/// Pool of poolable sprites that also reports sprite width and height.
/// </summary>
public interface SpritePool : ObjectFactory<PoolableSprite>, ObjectPool<PoolableSprite> {
    float SpriteWidth { get; }
    float SpriteHeight { get; }
}
