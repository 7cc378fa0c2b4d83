/*
 * Food pickup that, when hit, sends HitChocolate to the player.
 */
using UnityEngine;

public class Chocolate : FoodBase {
	
	public override void OnHitted (GameObject player){
		player.SendMessage("HitChocolate");
	}	
}
