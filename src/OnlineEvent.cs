/*
 * Plays Ani_Center on this object's Animation when ClickedEnd is called.
 */
using UnityEngine;

public class OnlineEvent : MonoBehaviour {
	
	public void ClickedEnd() {
		animation.Play("Ani_Center");
	}
}
