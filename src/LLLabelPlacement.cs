/*
 * Applies this component's anchor, alignment and single-line maximum width to each placed label. A
 * setter is called only when the label's current value differs.
 */
using UnityEngine;
using System;

public class LLLabelPlacement : PrefabGenericObjectPlacement<DynamicFontSizeSpriteText> {
	public SpriteText.Anchor_Pos m_anchorPos;
	public SpriteText.Alignment_Type m_alignmentType;
	public float m_maxWidthSingleLine;

	protected override void ConfigureObject(System.Object o) {
		DynamicFontSizeSpriteText label = o as DynamicFontSizeSpriteText;

		if(label.Anchor != m_anchorPos){
			label.SetAnchor(m_anchorPos);
		}
		
		if(label.alignment != m_alignmentType){
			label.SetAlignment(m_alignmentType);
		}
		
		if(label.MaxWidthSingleLine != m_maxWidthSingleLine){
			label.MaxWidthSingleLine = m_maxWidthSingleLine;
		}
	}
}
