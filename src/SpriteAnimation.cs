using UnityEngine;

/// <summary>
/// The sprite map, or sprite atlas, is assumed to be an spritesheet, or TextureAtlas of fixed size sized squares, with the
/// origin at the bottom left and each sprite tightly together. The sprite map must be contained in a material, and that material
/// must at present be contained in this gameObject or the supplied <see cref="material"/>. It is also assumed that only one material
/// is used for a given animation or sprite map.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public float fps;
    public MonoBehaviour spriteAnimationFinishedHandler;
    public bool selfDestructWhenFinished;
    public Material material;

    private ISpriteAnimationFinishedHandler finishedHandler;
    private float frameDuration;
    private float startTime;
    private SpriteMap spriteMap;
    private bool playing;

    private void Awake()
    {
        // The added SpriteMap reads its atlas from this object's renderer material.
        spriteMap = gameObject.AddComponent<SpriteMap>();

        if (spriteAnimationFinishedHandler != null)
        {
            // The assigned component must implement ISpriteAnimationFinishedHandler, or the cast
            // throws.
            finishedHandler = (ISpriteAnimationFinishedHandler)spriteAnimationFinishedHandler;
        }

        // For example, 24 fps gives a frame duration of about 0.0417 s.
        frameDuration = 1.0f / fps;
    }

    private void Start()
    {
        playing = true;
        startTime = Time.time;
    }

    private void Update()
    {
        if (!playing)
            return;
       
       // Rounds to the nearest frame, so 0.1 s at 24 fps is 2.4, giving frame 2.
       int frame = Mathf.RoundToInt((Time.time - startTime)/frameDuration);
        
        // Frames run up column 0, one per row. Playback ends once frame reaches Rows.
        if(frame < spriteMap.Rows)
        {
            spriteMap.SetSprite(0, frame);
        }
        else
        {
            playing = false;

            if (finishedHandler != null)
                finishedHandler.OnSpriteAnimationFinished(this);

            if (selfDestructWhenFinished)
                DestroyImmediate(gameObject);
        }
    }
}
