/*
 * Food pickup that, when hit, sends HitBroom to the player.
 */
using UnityEngine;

public class Broom : FoodBase {
	
	public override void OnHitted (GameObject player){
		player.SendMessage("HitBroom");
	}	
}
