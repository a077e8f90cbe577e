using UnityEngine;

/// <summary>
/// Resizes the sprites in the Objects arrays sizes to the values
/// in the respective Widths and Heights arrays on Awake (if configured to, RunOnAwake is true)
/// </summary>
public class SpriteResizer : MonoBehaviour
{
    public bool RunOnAwake;
    public PackedSprite[] Objects;
    public float[] Widths;
    public float[] Heights;

    public AutoSpriteControlBase[] EZObjects;
    public float[] EZWidths;
    public float[] EZHeights;

	void Awake ()
	{
        // With RunOnAwake, resizing runs in both Awake and Start.
        if (RunOnAwake)
        {
            ResizeSprites();
        }
	}

	void Start()
	{
        if (RunOnAwake)
        {
            ResizeSprites();
        }
	}

    /// <summary>
    /// Widths and Heights must be at least as long as Objects, and the EZ arrays likewise. Index i
    /// pairs them.
    /// </summary>
    public void ResizeSprites()
    {
        if(Objects.Length>0)
        {
            for (int i = 0; i < Objects.Length; i++)
            {
                Objects[i].SetSize(Widths[i], Heights[i]);
            }
        }

        if(EZObjects.Length>0)
        {
            for (int i = 0; i < EZObjects.Length; i++)
            {
                EZObjects[i].SetSize(EZWidths[i], EZHeights[i]);
            }
        }
    }
}
