/*
 * When hit, passes faceValue (10 by default) to the player through addRMB and HitMoney.
 */
using UnityEngine;

public class Money : FoodBase {
	public int faceValue = 10;

	public override void OnHitted (GameObject player)
	{
		player.SendMessage ("addRMB",faceValue);
		player.SendMessage ("HitMoney",faceValue);
	}
}
