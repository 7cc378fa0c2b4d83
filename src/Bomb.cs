/*
 * Obstacle that, when hit, sends HittedBomb instead of HittedBox.
 */
using UnityEngine;

public class Bomb : BoxBase {
	
	public override void OnHitted(GameObject player){
		player.SendMessage("HittedBomb");
	}
}
