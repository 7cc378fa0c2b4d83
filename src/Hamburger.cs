/*
 * Food pickup that, when hit, sends HitHamburger to the player.
 */
using UnityEngine;

public class Hamburger : FoodBase {
	
	public override void OnHitted (GameObject player){
		player.SendMessage("HitHamburger");
	}
}
