/*
 * A store page offers eight food packs for real money. A tap hands the purchase to
 * StoreManager.PayFood and locks the page until PayMoney or SetStoreMsg is called back;
 * SetStoreMsg also replaces the pack list with a message.
 */
using UnityEngine;

using System;

public class BuyFoodGUI : BuyGUIBase
{
	private bool _showStoreMsg = false;
	private string _storeMsg = string.Empty;
	private bool bSaling = true;
	
	public void Init(Foods food)
	{
		menuGround.active = true;
		ButtonSound();
	}
	
	public override void GUIShow()
	{
		if (bSaling)
		{
			if (!_showStoreMsg)
			{
				// Pack i gives 299*i food for $(i-1).99; for example, i = 3 shows 897 at $2.99.
				// Rows start 5% down and step by a tenth of the screen height, using integer
				// division of Screen.height*(i-1).
				for(int i = 1; i < 9; ++i)
				{
					if(GUI.Button(new Rect(Screen.width*0.1f, Screen.height*(i-1)/10 + Screen.height*0.05f, Screen.width*0.8f, Screen.height*0.1f), "Get " + String.Format("{0:0,0}", 299*i) + " " + Config.FAVORITE_FOOD_NAME +" at $" + ((i-1)+0.99f), storeManager.BuyStyle)) 
					{
						storeManager.PayFood(299*i, Config.ROLE_ID, this);
						bSaling = false;
					}
				}
			}
			else
			{
                GUI.TextArea(new Rect(Screen.width * 0.1f, Screen.height * 0.3f, Screen.width * 0.8f, Screen.height * 0.3f), _storeMsg, storeManager.AllFontStyle);
			}
		}
		// Disables Back while a payment is pending, so the page cannot be left mid-purchase.
		GUI.enabled = bSaling;
		if(GUI.Button(new Rect(0, Screen.height*9/10, Screen.width, Screen.height/10), "Back", storeManager.ButtonStyle))
		{
			_showStoreMsg = false;
			Exit();
		}
	}

    public void PayMoney()
	{
		bSaling = true;
	}
	
	public void SetStoreMsg(string msg)
	{
		_storeMsg = msg;
		_showStoreMsg = true;
		bSaling = true;
		return;
	}
}
