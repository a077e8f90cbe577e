/*
 * A pool component for sprite texts that starts each new instance.
 */
using UnityEngine;
using System;

public class SpriteTextFactory : GenericObjectPoolComponent<PoolableSpriteText> {
	protected override void InitInstance(System.Object o){
		SpriteText st = o as SpriteText;
		
		st.Start();
	}
}
