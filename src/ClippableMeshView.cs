using UnityEngine;

/// <summary>
/// A textured mesh (album art, ad images) that can be hidden and clipped inside a scroll list.
/// </summary>
public class ClippableMeshView : MBView, Clippable
{
	private Rect3D m_clippingRect;
	private bool m_clipped;

	public void UpdateTexture(Texture2D texture)
	{
		renderer.material.mainTexture = texture;
	}

	public void Hide(bool hide)
	{
		renderer.enabled = !hide;
	}

	public Rect3D ClippingRect
	{
		get { return m_clippingRect; }
		set
		{
			m_clippingRect = value;
			m_clipped = true;
		}
	}

	public void Unclip()
	{
		m_clipped = false;
	}
}
