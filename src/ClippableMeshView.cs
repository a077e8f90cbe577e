using UnityEngine;

/// <summary>
/// A textured mesh (album art, ad images) that can be hidden and clipped inside a scroll list.
/// </summary>
public class ClippableMeshView : MBView, Clippable
{
	public void UpdateTexture(Texture2D texture)
	{
		renderer.material.mainTexture = texture;
	}

	public void Hide(bool hide)
	{
		renderer.enabled = !hide;
	}

	public Rect3D ClippingRect { get; set; }

	public void Unclip()
	{
		ClippingRect = new Rect3D();
	}
}
