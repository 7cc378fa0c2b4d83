/*
 * A store page offers eight coin packs for real money through StoreManager.PayMoney. Like the food
 * page, it locks after a tap until PayMoney or SetStoreMsg is called back. It has no Init of its
 * own, so callers use the base one.
 */
using UnityEngine;

using System;

public class BuyMoneyGUI : BuyGUIBase
{
	private bool _showStoreMsg = false;
	private string _storeMsg = string.Empty;
	private bool bSaling = true;
	
	public override void GUIShow()
	{
		if (bSaling)
		{
			if (!_showStoreMsg)
			{
				// Pack i gives i*30000 coins for $(i-1).99; for example, i = 8 shows 240,000 Coins
				// at $7.99.
				for(int i = 1; i < 9; ++i)
				{
					if(GUI.Button(new Rect(Screen.width*0.1f, Screen.height*(i-1)/10 + Screen.height*0.05f, Screen.width*0.8f, Screen.height*0.1f), "Get " + String.Format("{0:0,0}", i*30000) + " Coins at $" + ((i-1)+0.99f), storeManager.BuyStyle)) 
					{
						storeManager.PayMoney(i*30000, this);
						bSaling = false;
					}
				}
			}
			else
			{
                GUI.TextArea(new Rect(Screen.width * 0.1f, Screen.height * 0.3f, Screen.width * 0.8f, Screen.height * 0.3f), _storeMsg, storeManager.AllFontStyle);
			}
		}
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
