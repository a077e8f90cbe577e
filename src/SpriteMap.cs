using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The sprite map, or sprite atlas, is assumed to be an spritesheet, or TextureAtlas of fixed size sized squares, with the
/// origin at the bottom left and each sprite tightly together. The sprite map must be contained in a material, and that material
/// must at present be contained in this gameObject or the supplied <see cref="material"/>. It is also assumed that only one material
/// is used for a given animation or sprite map.
/// </summary>
public class SpriteMap : MonoBehaviour
{
    public Material material;
    public int defaultColumn;
    public int defaultRow;

    public int Columns { get; private set; }
    public int Rows { get; private set; }

	private Vector2 spriteSize;

    /// <summary>
    /// Uses the assigned material if there is one, otherwise the renderer's instance.
    /// </summary>
    private Material Material
    {
        get { return material == null ? renderer.material : material; }
    }

    private void Awake()
    {
        // The tile size comes from the texture scale. A scale of (0.25, 0.5) gives 4 columns and 2
        // rows.
        spriteSize = Material.mainTextureScale;
        Columns = Mathf.FloorToInt(1 / spriteSize.x);
        Rows = Mathf.FloorToInt(1 / spriteSize.y);

        SetSprite(defaultColumn, defaultRow);
    }

    public void SetSprite(int column, int row)
    {
        // Offset in UV units from the bottom-left origin.
        Material.mainTextureOffset = new Vector2(spriteSize.x * column, spriteSize.y * row);
    }

	public override string ToString()
	{
		return string.Format("[SpriteMap: Columns={0}, Rows={1}, spriteSize=({2},{3})]", Columns, Rows, spriteSize.x,spriteSize.y);
	}
}
