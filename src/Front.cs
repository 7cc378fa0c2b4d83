/*
 * A touchable object that sends HitFront to the object that reported the touch.
 */
using UnityEngine;

public class Front : MenuBase {
	
	public override void OnTouchHit(GameObject control) {
		control.SendMessage("HitFront");		
	}
}
