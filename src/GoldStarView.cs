/*
 * A sprite that shows the on status in full white and the off status at 30% opacity.
 */
using UnityEngine;

public class GoldStarView : PoolableSprite {
	static Color ON = Color.white;
	static Color OFF = new Color(1,1,1,.3f);

	public void DisplayStatus(bool onOff) {
		this.SetColor(onOff? ON : OFF);
	}
}
