/*
 * Shows a popup for buying a clothes item from a gift box with food. Init stores the box, checks
 * the food balance once and points the gift camera at the box. Each OnGUI pass then draws the
 * name, the price and the Back and Buy buttons. Both buttons close the camera and call Exit. Buy
 * also deducts the price, unlocks the clothes, and plays an effect and a sound at the box.
 */
using UnityEngine;


public class BuyClothesGUI : BuyGUIBase
{
	private GiftBox giftBox;
	
	public void Init(GiftBox giftbox)
	{
		menuGround.active = true;
        giftBox = giftbox;
		// The balance is checked only here, so the Buy button's enabled state does not change
		// while the popup stays open.
		bCanbuy = Setting.VerifyFood(Config.BUY_CLOTHES_FOOD);
        OpenCamera();
		ButtonSound();
	}
	
	public override void GUIShow()
	{
		GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.1f, Screen.width, Screen.height/7), "Name: " + giftBox.DisplayName, storeManager.AllFontStyle);
		GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.2f, Screen.width, Screen.height/7), "Price: "+Config.BUY_CLOTHES_FOOD + " " + Config.FAVORITE_FOOD_NAME, storeManager.AllFontStyle);
		if(GUI.Button(new Rect(0, Screen.height*9/10, Screen.width/2, Screen.height/10), "Back", storeManager.ButtonStyle))
		{
            Exit();
            CloseCamera();
        }
		// Greys out Buy, and anything drawn after it in this pass, when the food check failed.
		GUI.enabled = bCanbuy;
		if(GUI.Button(new Rect(Screen.width/2, Screen.height*9/10, Screen.width/2, Screen.height/10), "Buy", storeManager.ButtonStyle))
		{
			storeManager.OperateFood(-Config.BUY_CLOTHES_FOOD, Config.ROLE_ID);
			giftBox.UnLockClothes();
            CloseCamera();
			Exit();
            effectManager.ShowEffect(giftBox.gameObject.transform.position, 1);
			soundControl.Play("ACSelectPlayer");
		}
	}

    private void OpenCamera()
    {
        cameraGift.enabled = true;
        cameraGift.orthographicSize = 1.5f;
        // The camera sits 0.5 to the right of the box and 1 unit along +z. The 180° yaw turns it
        // to look back along -z toward the box.
        cameraGift.transform.position = new Vector3(giftBox.gameObject.transform.position.x + 0.5f, giftBox.gameObject.transform.position.y, giftBox.gameObject.transform.position.z + 1.0f);
        cameraGift.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        // Layer 10 applies only while the popup is open; CloseCamera puts the clothes back on
        // layer 0.
        giftBox.Clothes.layer = 10;
    }

    private void CloseCamera()
    {
        cameraGift.enabled = false;
        giftBox.Clothes.layer = 0;
    }
}
