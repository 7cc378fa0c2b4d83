/*
 * Touching it notifies the controller, plays Ani_Clicked and opens a Game Center leaderboard.
 * Normal mode uses the distance board and other modes use the timing board, and the free version
 * uses the "_fr" variant of each.
 */
using UnityEngine;
using System.Collections.Generic;

public class Online : MenuBase {
	
	Animation ani;		
	List<GameCenterLeaderboard> leaderboards;
	
	void Awake() {
		ani = transform.GetChild(0).animation;
	}

	public override void OnTouchHit(GameObject control) {
		control.SendMessage("HitOnline");		
		ani.Play("Ani_Clicked");	
			
		
		if (Config.GAME_MODEL == Config.NORMAL) {
			if (GlobalConfig.FreeVersionEnabled)
				GenericGameCenterManager.Instance().ShowLeaderBoard("lb_distance_fr");
			else  	GenericGameCenterManager.Instance().ShowLeaderBoard("lb_distance");

		}			
		else {
			if (GlobalConfig.FreeVersionEnabled)
				GenericGameCenterManager.Instance().ShowLeaderBoard("lb_distance_timing_fr");
			else  GenericGameCenterManager.Instance().ShowLeaderBoard("lb_distance_timing");
		}
	}
	
}
