/*
 * When hit, sends HitMedicalBox to the player object.
 */
using UnityEngine;

public class MedicalBox : FoodBase {
	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("HitMedicalBox");
	}
}
