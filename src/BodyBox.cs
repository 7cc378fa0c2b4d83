/*
 * A touchable box stands in for one avatar. The body status stored for Player.roleID decides, on
 * start and on touch, whether the box animates, asks the touching control to run a purchase, or
 * swaps itself out for the avatar. ChangeWardrobeEnabled and ChangeWardrobe switch which of the
 * box and the avatar is active, and record the change through Setting.
 */
using UnityEngine;

public class BodyBox : MenuBase
{
	public Avatar Player;
	public Transform tran_Clothes;
	
	private void Awake()
	{
	}
	
	private void Start()
	{
		// Status 0 leaves the box idle, status 1 only animates it, and status 2 shows the avatar
		// straight away.
		if(Setting.GetBodyStatus(Player.roleID) == 1)
			animation.Play();
		else if(Setting.GetBodyStatus(Player.roleID) == 2)
			ChangeWardrobe();
	}
	
	public override void OnTouchHit(GameObject control)
	{
		if(Setting.GetBodyStatus(Player.roleID) == 0)
		{
			control.SendMessage("HitBuyBody", this);
			BoxActivity();
		}
		else
		{
			control.SendMessage("ChangePlayer", Player.roleID);
			ChangeWardrobe();
		}
	}

	public void ChangeWardrobeEnabled()
	{
		gameObject.SetActiveRecursively(true);
		BoxActivity();
		Player.gameObject.SetActiveRecursively(false);
		Setting.SetBodyEnabled(Player.roleID);
	}
	
	public void ChangeWardrobe()
	{
		Player.gameObject.SetActiveRecursively(true);
		Setting.SetRole(Player.roleID, Player.rolename);
		// Only x comes from the avatar, so the clothes keep their own height and depth.
		tran_Clothes.position = new Vector3(Player.clothesX, tran_Clothes.position.y, tran_Clothes.position.z);
		gameObject.SetActiveRecursively(false);
		Setting.SetBodyUsered(Player.roleID);
		Player.Init();
	}
	
	public void BoxSleeping()
	{
		animation.Stop();
	}
	
	public void BoxActivity()
	{
		animation.Play();
	}
}
