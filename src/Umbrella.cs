/*
 * When hit, sends HitUmbrella to the player object.
 */
using UnityEngine;

public class Umbrella : FoodBase {
	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("HitUmbrella");

	}
}
