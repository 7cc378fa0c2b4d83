/*
 * A map tile that shows as unlocked when PlayerPrefs holds 1 under "map" plus its SceneID, or when
 * SceneID is 1. A touch sends HitMap if Setting reports the map unlocked, otherwise HitBuyMap.
 */
using UnityEngine;

public class Map : MenuBase {

	public GameObject maplock;
	public int SceneID;
	public int money;
	
	void Awake() {
		if (PlayerPrefs.GetInt("map"+SceneID) == 1||SceneID==1) {
			maplock.active = false;
		}
	}
	
	public void UnLockMap() {
		Setting.SetMapEnabled(SceneID);
		Setting.SetScene(SceneID);
		maplock.active = false;
	}
	
	public override void OnTouchHit(GameObject control) {
		if (Setting.GetMapStatus(SceneID) == 1) {
			control.SendMessage("HitMap",this);
		} else {
			control.SendMessage("HitBuyMap",this);
		}
	}
}
