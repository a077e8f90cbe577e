/*
 * Cell content for a song pack store cell, exposing its name label and thumbnail image.
 */
using UnityEngine;

/// <summary>
/// Represents a view that encapsulates a song pack cell
/// </summary>
public class LL2SongStoreCellView : AbstractCellViewContent
{
    public SpriteText m_packNameLabel;
    public ClippableMeshView m_thumbnailImage;

    public SpriteText PackNameLabel
    {
        get
        {
            return m_packNameLabel;
        }
    }

    public ClippableMeshView ThumbnailImage
    {
        get
        {
            return m_thumbnailImage;
        }
    }

    /// <summary>
    /// Hands the label and thumbnail to the background button as child labels and clippables,
    /// replacing any arrays set there before.
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildLabels = new SpriteText[] { m_packNameLabel };
        button.ChildClippables = new Clippable[] { m_thumbnailImage };
    }
}
