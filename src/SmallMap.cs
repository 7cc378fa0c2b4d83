/*
 * A touchable object that sends HitSmallMap to the object that reported the touch.
 */
using UnityEngine;

public class SmallMap : MenuBase {

	public override void OnTouchHit(GameObject control) {
		control.SendMessage("HitSmallMap");		
	}
}
