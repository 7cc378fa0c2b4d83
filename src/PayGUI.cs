/*
 * Map purchase dialog. Init records the map, checks coins against Config.BUY_MAP_MONEY and points
 * cameraGift at the map's lock. GUIShow then draws the price with Back and Unlock buttons. Unlock
 * is enabled only when there are enough coins; it deducts the price, unlocks and selects the map,
 * and sends Unlockmap with the lock's position to this GameObject before closing.
 */
using UnityEngine;

public class PayGUI : BuyGUIBase {

	GameObject lockOjbect;
	Map sceneMap;
	
	public void Init(Map map) {
		menuGround.active = true;
		sceneMap = map;
		bCanbuy = Setting.VerifyMoney(Config.BUY_MAP_MONEY); 
		OpenCamera();
		ButtonSound();
	}
	
	public override void GUIShow() {
		// The format "{0:0,0}" groups thousands and shows at least two digits, so 1500 appears as
		// 1,500.
		GUI.Label(new Rect(Screen.width/8,Screen.height/5,Screen.width,Screen.height/7),"Scene #"+sceneMap.SceneID+" costs "+string.Format("{0:0,0}",Config.BUY_MAP_MONEY)+" Coins",storeManager.AllFontStyle);		
		
		if(GUI.Button(new Rect(0,Screen.height*9/10,Screen.width/2,Screen.height/10),"Back",storeManager.ButtonStyle)) {
			Exit();		
			CloseCamera();
		}	
		
		GUI.enabled = bCanbuy;
		if(GUI.Button(new Rect(Screen.width/2,Screen.height*9/10,Screen.width/2,Screen.height/10),"Unlock",storeManager.ButtonStyle)) {
			//Buy			
			storeManager.OperateMoney(-Config.BUY_MAP_MONEY);
			sceneMap.UnLockMap();
			gameObject.SendMessage("Unlockmap",sceneMap.maplock.transform.position);
			Exit();		
			CloseCamera();
		}	
		
	}
	
	
	void OpenCamera() {		
		cameraGift.enabled = true;
		cameraGift.orthographicSize = 1.5f;		
		cameraGift.transform.position = new Vector3(sceneMap.gameObject.transform.position.x+0.5f,sceneMap.gameObject.transform.position.y,sceneMap.gameObject.transform.position.z);
		cameraGift.transform.LookAt(sceneMap.maplock.gameObject.transform);
		// The lock moves to layer 10 while the preview is open; CloseCamera returns it to layer 0.
		sceneMap.maplock.layer = 10;
	}
	
	void CloseCamera() {
		sceneMap.enabled = false;
		sceneMap.maplock.layer=0;
	}
	
	
}
