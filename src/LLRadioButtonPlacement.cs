/*
 * Moves each placed radio button under this object's parent before the button is started.
 */
using UnityEngine;

public class LLRadioButtonPlacement : GenericUIControlPlacement<UIRadioBtn> {
	protected override void ConfigureControl(AutoSpriteControlBase control){
		control.transform.parent = transform.parent;
	}
}
