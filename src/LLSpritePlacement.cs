/*
 * Resizes each placed sprite from positive dimensions, or else by a scale other than 1.
 */
using UnityEngine;
using System;

public class LLSpritePlacement : PrefabGenericObjectPlacement<PackedSprite> {
	public float m_width = -1;
	public float m_height = -1;
	public float m_scale = 1f;

	protected override void ConfigureObject(System.Object o){
		PackedSprite packedSprite = o as PackedSprite;
		
		if(m_width > 0 || m_height > 0){
			// A dimension that is not set keeps the sprite's own value, e.g. m_width 4 and
			// m_height -1 on a 2 by 3 sprite gives 4 by 3.
			float width = m_width > 0? m_width : packedSprite.width;
			float height = m_height > 0? m_height : packedSprite.height;

			packedSprite.SetSize(width, height);
		} else if(m_scale != 1f){
			packedSprite.SetSize(packedSprite.width * m_scale, packedSprite.height * m_scale);
		}
	}
}
