/*
 * When hit, sends HitMilk to the player object.
 */
using UnityEngine;

public class Milk : FoodBase {
	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("HitMilk");
	}
}
