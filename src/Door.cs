/*
 * A touchable door that sends HitDoor to the object that reported the touch.
 */
using UnityEngine;

public class Door : MenuBase {
	
	public override void OnTouchHit(GameObject control) {
		control.SendMessage("HitDoor");
	}
}
