/*
 * Exposes the managed header label of the gold note store view.
 */
using UnityEngine;

public class LL2GoldNoteStoreView : SongMgmtScreenViewBase
{
	public LLLabelPlacement 	m_headerLabelPlacement;
	
	public SpriteText HeaderLabel { get { return m_headerLabelPlacement.ManagedObject; } }
}
