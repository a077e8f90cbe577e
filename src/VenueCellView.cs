/*
 * Venue cell view exposing its star label, thumbnail, lock overlay and name. The thumbnail is
 * registered as a child clippable of the cell's background button, so it clips along with the
 * cell.
 */
using UnityEngine;

public class VenueCellView : AbstractCellViewContent
{
	public SpriteText m_starsRequired;
	public ClippableMeshView m_venueThumbnail;
	public PackedSprite m_lockedOverlay;
	public SpriteText m_venueName;

	public SpriteText StarsRequiredLabel { get { return m_starsRequired; } }
	public ClippableMeshView VenueThumbnail { get { return m_venueThumbnail; } }
	public PackedSprite LockedOverlay { get { return m_lockedOverlay; } }
	public SpriteText VenueName { get { return m_venueName; } }

	protected override void AddClippableObjectsToCellBkg()
	{
		ContainerClippingUIListButton cellBn = CellViewBkg.Button;
		cellBn.ChildClippables = new Clippable[] { m_venueThumbnail };
	}
}
