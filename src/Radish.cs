/*
 * When hit, sends HitFood to the player object.
 */
using UnityEngine;

public class Radish : FoodBase {
	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("HitFood");
	}
}
