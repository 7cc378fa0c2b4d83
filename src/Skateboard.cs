/*
 * When hit, sends HitSkateboard to the player object.
 */
using UnityEngine;

public class Skateboard : FoodBase {
	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("HitSkateboard");
	}
}
