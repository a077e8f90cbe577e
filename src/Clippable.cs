/// <summary>
/// Contract for objects clipped to a write-only 3D rect, and later unclipped.
/// </summary>
public interface Clippable
{
	Rect3D ClippingRect
	{
	    set;
	}

	void Unclip();
}
