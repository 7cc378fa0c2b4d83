/*
 * When hit, sends HitMotorcycie to the player object.
 */
using UnityEngine;

public class Motorcycie : FoodBase {
	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("HitMotorcycie");
	}
}
