/*
 * A store page with one button starts the full-version purchase through StoreManager.BuyNoAds. The
 * page then stays disabled until BuyFullversion or Hide enables it again.
 */
using UnityEngine;


public class BuyFullversionGUI : BuyGUIBase
{
	private bool _showStoreMsg = false;
	private string _storeMsg = string.Empty;
	private bool bSaling = true;
	
	public void Init()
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
				// Sits 35% down the screen, the same spot as the fourth row on the pack pages.
				if(GUI.Button(new Rect(Screen.width*0.1f, Screen.height*0.3f + Screen.height*0.05f, Screen.width*0.8f, Screen.height*0.1f), "Get Fullversion at $0.99", storeManager.BuyStyle)) 
				{
					bSaling = false;
					storeManager.BuyNoAds(this);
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

    /// <summary>
    /// Resets both flags before Exit, so the page opens fresh the next time it is used.
    /// </summary>
    public void Hide()
    {
        _showStoreMsg = false;
        bSaling = true;
        Exit();
    }
	
	public void BuyFullversion()
	{
		bSaling = true;
	}
	
	/// <summary>
	/// Sets the text without touching bSaling, so the text is drawn only once the page is enabled
	/// again.
	/// </summary>
	public void SetStoreMsg(string msg)
	{
		_storeMsg = msg;
		_showStoreMsg = true;
		return;
	}
}
