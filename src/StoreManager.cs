/*
 * Runs in-app purchases for coins, favourite food and the full version. Each Pay or Buy call
 * remembers the GUI that asked, builds a product id, calls AppStore.Purchase with this object and
 * shows a flickering wait overlay. The result comes back through OnPurchaseCompleted,
 * OnPurchaseFailed or OnPurchaseCancelled. These update totals and labels, notify the waiting GUI,
 * hide the overlay and clear every remembered GUI. A new request overwrites the remembered GUI of
 * the same kind.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	private const string PAID_APP_URL = "http://itunes.apple.com/us/app/pepe-run/idYOUR_APP_ID?mt=8";
	public SpriteText totalMoney = null;
	public SpriteText[] foodsAmount;

	public GameObject objWait = null;
	public SpriteText sptTextWait = null;

	public Purchases purchases = null;

	public GUIStyle AllFontStyle = null;
	public GUIStyle BuyStyle = null;
	public GUIStyle ButtonStyle = null;

	private bool bFontFlicker = false;
	
	private BuyFoodGUI _buyFoodGui = null;
	
	private BuyMoneyGUI _buyMoneyGui = null;
	
	private BuyFullversionGUI _buyFullversionGui = null;
	
	private bool bBuy = false;

	private void Awake()
	{
		// Replaces any Purchases set in the Inspector with a fresh instance; coin and food totals
		// go through it.
		purchases = new Purchases();
	}	
	
	private void Update()
	{
		if (bBuy)
		{
		}
		
		FontFlicker();
	}
	
	public void PayMoney(int amount, BuyMoneyGUI buyGUI)
	{
		_buyMoneyGui = buyGUI;
		
		string productId = string.Empty;

		if (GlobalConfig.FreeVersionEnabled)
		{
			// Free builds use the prf_ prefix and paid builds pr_, so buying 500 coins gives
			// prf_500_coins or pr_500_coins.
			productId = "prf_" + amount + "_coins";
		}
		else
		{
	    	productId = "pr_" + amount + "_coins";
		}
		
		Debug.Log("Purchasing coins: " + productId);
		AppStore.Purchase(productId, gameObject);
        
	    objWait.SetActiveRecursively(true);
	    bFontFlicker = true;
	}
	
	public void PayFood(int amount, int foodID, BuyFoodGUI buyGUI)
	{
		_buyFoodGui = buyGUI;
		
		string productId = string.Empty;
		
		if (GlobalConfig.FreeVersionEnabled)
		{
			// The suffix is the lowercased favourite food name, so it has to be carrots, peaches
			// or bamboos for OnPurchaseCompleted to credit it.
			productId = "prf_" + amount + "_" + Config.FAVORITE_FOOD_NAME.ToLower();
		}
		else
		{
			productId = "pr_" + amount + "_" + Config.FAVORITE_FOOD_NAME.ToLower();
		}
		
		Debug.Log("Purchasing favorite food: " + productId);
		AppStore.Purchase(productId, gameObject);
		
		objWait.SetActiveRecursively(true);
    	bFontFlicker = true;
	}
	
	public void BuyNoAds(BuyFullversionGUI buyGUI)
	{
		// The free build buys nothing here; it hides the GUI and opens the paid app's store page.
		if (GlobalConfig.FreeVersionEnabled)
		{
			buyGUI.Hide();
			
			Application.OpenURL(PAID_APP_URL);
		}
		else
		{
			_buyFullversionGui = buyGUI;
			
			string productId = "pr_fullversion";
			AppStore.Purchase(productId, gameObject);

			objWait.SetActiveRecursively(true);
    		bFontFlicker = true;
		}
	}
	/// <summary>
	/// Operates the money.
	/// </summary>
	/// <param name='amount'>
	/// Amount.
	/// </param>
	public void OperateMoney(int amount)
	{
		purchases.AddRMB(amount);
        totalMoney.Text = "$ " + purchases.GetRMB().ToString();
	}
	
	/// <summary>
	/// Operates the food.
	/// </summary>
	/// <param name='amount'>
	/// Amount.
	/// </param>	
	public void OperateFood(int amount, int foodId)
	{
		purchases.AddFood(amount, foodId);
		
		// foodsAmount needs a label for each food id 0 to 2 that OnPurchaseCompleted can produce.
		foodsAmount[foodId].Text = purchases.GetFood(foodId).ToString();
	}
	
	private void FontFlicker()
	{
		if (bFontFlicker)
		{
			// Alpha ping-pongs between about 0.196 and 0.98 over roughly 3.1 s, and character size
			// between 0.05 and 0.06 over 4 s.
			sptTextWait.SetColor(new Color(1, 1, 1, Mathf.PingPong(Time.time * 0.5f, 0.78431374f) + 0.19607843f));
			sptTextWait.SetCharacterSize(Mathf.PingPong(Time.time * 0.005f, 0.01f) + 0.05f);
		}
	}

	private void ProcessPurchasedFood(int amount, int foodId)
	{
		bFontFlicker = false;
		
		if (_buyFoodGui != null)
		{
			_buyFoodGui.SetStoreMsg("Purchase has been successfully completed.");
			_buyFoodGui.PayMoney();
		}
		
		OperateFood(amount, foodId);

		objWait.SetActiveRecursively(false);

		_buyMoneyGui = null;
		_buyFoodGui = null;
		_buyFullversionGui = null;
	}
	
	private void ProcessPurchasedCoins(int amount)
	{
		bFontFlicker = false;
		
		if (_buyMoneyGui != null)
		{
			_buyMoneyGui.SetStoreMsg("Purchase has been successfully completed.");
			_buyMoneyGui.PayMoney();
		}
		
		OperateMoney(amount);

		objWait.SetActiveRecursively(false);

		_buyMoneyGui = null;
		_buyFoodGui = null;
		_buyFullversionGui = null;	}
	
	private void ProcessPurchasedFullversion()
	{
		bFontFlicker = false;

		if (_buyFullversionGui != null)
		{
			_buyFullversionGui.SetStoreMsg("Purchase has been successfully completed.");
			_buyFullversionGui.BuyFullversion();
		}

		objWait.SetActiveRecursively(false);
		
		// The full version also turns ads off for this run, clears the promo preference and hides
		// the NoAds object if one exists.
		PlayerPrefs.SetInt("promo", 0);
		
		GlobalConfig.AdEnabled = false;
		
		GameObject objAd = GameObject.Find("NoAds");
		
		if (objAd)
		{
			objAd.SetActiveRecursively(false);
		}

		_buyMoneyGui = null;
		_buyFoodGui = null;
		_buyFullversionGui = null;
	}
	
	public void OnPurchaseFailed(string err)
	{
		bFontFlicker = false;
		
		// Each remembered GUI that is not null gets the failure message and its refresh call.
		if (_buyMoneyGui != null)
		{
			_buyMoneyGui.SetStoreMsg("Purchase failed, please check your network!");
			_buyMoneyGui.PayMoney();
		}

		if (_buyFoodGui != null)
		{
			_buyFoodGui.SetStoreMsg("Purchase failed, please check your network!");
			_buyFoodGui.PayMoney();
		}
		
		if (_buyFullversionGui != null)
		{
			_buyFullversionGui.SetStoreMsg("Purchase failed, please check your network!");
			_buyFullversionGui.BuyFullversion();
		}
		
		objWait.SetActiveRecursively(false);
		
		_buyMoneyGui = null;
		_buyFoodGui = null;
		_buyFullversionGui = null;
	}

	public void OnPurchaseCancelled(string err)
	{
		bFontFlicker = false;
		
		if (_buyMoneyGui != null)
		{
			_buyMoneyGui.SetStoreMsg("The purchase has been cancelled.");
			_buyMoneyGui.PayMoney();
		}

		if (_buyFoodGui != null)
		{
			_buyFoodGui.SetStoreMsg("The purchase has been cancelled.");
			_buyFoodGui.PayMoney();
		}
	
		if (_buyFullversionGui != null)
		{
			_buyFullversionGui.SetStoreMsg("The purchase has been cancelled.");
			_buyFullversionGui.BuyFullversion();
		}
		
		objWait.SetActiveRecursively(false);
		
		_buyMoneyGui = null;
		_buyFoodGui = null;
		_buyFullversionGui = null;
	}
	
	public void OnPurchaseCompleted(string prodId)
	{
		// Ids are split on '_'. pr_fullversion has two parts and takes the full version path;
		// prf_500_coins gives amount 500 and type coins.
		string[] correctProdId = prodId.Split('_');
		
		if (correctProdId.Length < 3)
		{
			string ctx = correctProdId[1];
			
			if (ctx.Equals("fullversion"))
			{
				ProcessPurchasedFullversion();
			}
			
			return;
		}

		int amount = int.Parse(correctProdId[1]);
		string ctxType = correctProdId[2];
		
		// Food types map to ids carrots 0, peaches 1 and bamboos 2; any other type is ignored.
		if (ctxType.Equals("carrots"))
		{
			int carrot = 0;
			
			ProcessPurchasedFood(amount, carrot);
		}
		else if (ctxType.Equals("peaches"))
		{
			int peach = 1;
			
			ProcessPurchasedFood(amount, peach);
		}
		else if (ctxType.Equals("bamboos"))
		{
			int bamboo = 2;
			
			ProcessPurchasedFood(amount, bamboo);
		}
		else if (ctxType.Equals("coins"))
		{
			ProcessPurchasedCoins(amount);
		}
	}
}
