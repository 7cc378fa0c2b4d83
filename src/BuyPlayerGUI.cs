/*
 * Shows a popup for opening a locked avatar box with coins. Init remembers the BodyBox, checks the
 * coin balance once and frames the box with the gift camera. Back stops the box animation. Open
 * Gift deducts the coins and sends ChangePlayer with the box's role id to components on this
 * GameObject before closing.
 */
using UnityEngine;

using System;
public class BuyPlayerGUI : BuyGUIBase
{
	private BodyBox bodyBox;
	
	public void Init(BodyBox bodybox)
	{
		menuGround.active = true;
		bodyBox = bodybox;
		bCanbuy = Setting.VerifyMoney(Config.BUY_PLAYER_MONEY);
        OpenCamera();
		ButtonSound();
	}
	
	public override void GUIShow()
	{
		GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.1f, Screen.width, Screen.height/7), "Name: Secret Gift", storeManager.AllFontStyle);
		GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.2f, Screen.width, Screen.height/7), "Price: "+String.Format("{0:0,0}", Config.BUY_PLAYER_MONEY) + " Coins", storeManager.AllFontStyle);
		if(GUI.Button(new Rect(0, Screen.height*9/10, Screen.width/2, Screen.height/10), "Back", storeManager.ButtonStyle))
		{
			bodyBox.BoxSleeping();
			Exit();
            CloseCamera();
		}
		GUI.enabled = bCanbuy;
		// Enabled only when the coin check in Init passed.
		if(GUI.Button(new Rect(Screen.width/2, Screen.height*9/10, Screen.width/2, Screen.height/10), "Open Gift!", storeManager.ButtonStyle))
		{
			storeManager.OperateMoney(-Config.BUY_PLAYER_MONEY);
			gameObject.SendMessage("ChangePlayer", bodyBox.Player.roleID);
			Exit();
            CloseCamera();
		}
	}

    private void OpenCamera()
    {
        cameraGift.enabled = true;
        cameraGift.orthographicSize = 1.7f;
        // Offsets the camera 3 units on x and 5 on z; LookAt then aims it at the box whatever the
        // offset.
        cameraGift.transform.position = new Vector3(bodyBox.gameObject.transform.position.x + 3, bodyBox.gameObject.transform.position.y,
            bodyBox.gameObject.transform.position.z + 5);

        cameraGift.transform.LookAt(bodyBox.gameObject.transform.position);
        // Moves only the box object itself to layer 10; its children keep their layers.
        bodyBox.gameObject.layer = 10;
    }

    private void CloseCamera()
    {
        cameraGift.enabled = false;
        bodyBox.gameObject.layer = 0;
    }
}
