/*
 * Opens the menu's store dialogs and checks the coins and food they save. Unless a test calls
 * AppStore.SetPaid(true), a store purchase ends cancelled. With it, the purchase completes and its
 * amount is added. The last two tests call Purchases and StoreManager directly, to check the trade
 * arithmetic and which counter each product id fills.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ACoinPackIsCancelledByTheStoreAndBackWorksAgain()
	{
		Host host = Fresh.Menu("RMB", 500);
		host.Do("send MainCamera HitMoney");
		string screen = host.Do("show");
		Assert.Contains("button: Get 30,000 Coins at $0.99", screen);
		Assert.Contains("button: Get 240,000 Coins at $7.99", screen);
		// A cancelled pack shows its message after 0.1 s with Back enabled, and the coins stay at
		// 500.
		host.Do("click Get 60,000 Coins at $1.99");
		host.Do("wait 0.1");
		screen = host.Do("show");
		Assert.Contains("textarea: The purchase has been cancelled.", screen);
		Assert.Contains("button: Back", screen);
		Assert.DoesNotContain("Back (disabled)", screen);
		Assert.Equal(500, PlayerPrefs.GetInt("RMB"));
		host.Do("click Back");
		Assert.DoesNotContain("button", host.Do("show"));
	}

	[Fact]
	public void APaidCoinPackAddsItsCoins()
	{
		Host host = Fresh.Menu("RMB", 500);
		AppStore.SetPaid(true);
		host.Do("send MainCamera HitMoney");
		// The paid pack adds 90,000 to the saved 500, giving 90,500, and the money label shows the
		// new total.
		host.Do("click Get 90,000 Coins at $2.99");
		Assert.Contains("textarea: Purchase has been successfully completed.", host.Do("show"));
		Assert.Equal(90500, PlayerPrefs.GetInt("RMB"));
		Assert.Contains("text MoneyLabel: $ 90500", host.Do("show"));
	}

	[Fact]
	public void ATypedPaidAnswerIsRefused()
	{
		Host host = Fresh.Menu("RMB", 1000);
		// Store messages sent through the host command are refused, and no coins or food change.
		Assert.StartsWith("error", host.Do("send Store OnPurchaseCompleted prf_30000_coins"));
		Assert.StartsWith("error", host.Do("send Store OnPurchaseCompleted prf_299_carrots"));
		Assert.StartsWith("error", host.Do("send Store OperateMoney 30000"));
		Assert.Equal(1000, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(0, PlayerPrefs.GetInt("Food0"));
	}

	[Fact]
	public void FoodPacksAreNamedForTheRoleAndAddItsFood()
	{
		// As the monkey (role 1), food packs are named Peaches and fill Food1.
		Host host = Fresh.Menu("RoleName", "monkey", "RoleID", 1);
		host.Do("send MainCamera HitBuyFood");
		Assert.Contains("button: Get 598 Peaches at $1.99", host.Do("show"));
		host.Do("click Get 598 Peaches at $1.99");
		host.Do("wait 0.1");
		Assert.Contains("textarea: The purchase has been cancelled.", host.Do("show"));
		Assert.Equal(0, PlayerPrefs.GetInt("Food1"));
		host.Do("click Back");
		// The first purchase was cancelled, so this one adds exactly 299.
		AppStore.SetPaid(true);
		host.Do("send MainCamera HitBuyFood");
		host.Do("click Get 299 Peaches at $0.99");
		host.Do("wait 0.1");
		Assert.Equal(299, PlayerPrefs.GetInt("Food1"));
		Assert.Contains("text PeachAmount: 299", host.Do("show"));
	}

	[Fact]
	public void TheFreeBuildOpensThePaidAppInstead()
	{
		Host host = Fresh.Menu();
		// In this build the full-version button closes its dialog and leaves ads on.
		host.Do("send MainCamera HitNoAds");
		host.Do("click Get Fullversion at $0.99");
		Assert.False(Fresh.Find("MainCamera").GetComponent<BuyFullversionGUI>().enabled);
		Assert.DoesNotContain("button", host.Do("show"));
		Assert.True(GlobalConfig.AdEnabled);
	}

	[Fact]
	public void CoinsTradeForFoodNeverBeyondWhatIsHeld()
	{
		Fresh.Menu("RMB", 2500);
		Purchases purchases = new Purchases();
		// Purchases reads the in-memory Config.RMB, so it is set to match the save.
		Config.RMB = 2500;
		// With 2,500 held, this trade ends with 2 units in Food2 and 500 coins left, so 2,000
		// coins went and no more than was held.
		purchases.PayMoney(9000, 2);
		Assert.Equal(2, PlayerPrefs.GetInt("Food2"));
		Assert.Equal(500, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(500, Config.RMB);
		// The other call adds the amount as coins: 500 + 30,000 = 30,500.
		purchases.PayMoney(0.99f, 30000);
		Assert.Equal(30500, PlayerPrefs.GetInt("RMB"));
	}

	[Fact]
	public void CompletedProductsAndFailuresReachTheRightCounters()
	{
		Host host = Fresh.Menu();
		StoreManager store = Fresh.Find("Store").GetComponent<StoreManager>();
		// Both prefixes are accepted. Coins go to RMB, and carrots, peaches and bamboos go to
		// Food0, Food1 and Food2.
		store.OnPurchaseCompleted("prf_120000_coins");
		store.OnPurchaseCompleted("prf_299_carrots");
		store.OnPurchaseCompleted("pr_598_peaches");
		store.OnPurchaseCompleted("prf_897_bamboos");
		Assert.Equal(120000, PlayerPrefs.GetInt("RMB"));
		Assert.Equal(299, PlayerPrefs.GetInt("Food0"));
		Assert.Equal(598, PlayerPrefs.GetInt("Food1"));
		Assert.Equal(897, PlayerPrefs.GetInt("Food2"));
		// The full-version product turns ads off and leaves promo at 0.
		store.OnPurchaseCompleted("pr_fullversion");
		Assert.False(GlobalConfig.AdEnabled);
		Assert.Equal(0, PlayerPrefs.GetInt("promo"));

		BuyMoneyGUI gui = Fresh.Find("MainCamera").GetComponent<BuyMoneyGUI>();
		gui.enabled = true;
		store.PayMoney(30000, gui);
		// A network failure shows its message within 0.1 s and hides the Wait object that the
		// pending payment showed.
		store.OnPurchaseFailed("network");
		host.Do("wait 0.1");
		string screen = host.Do("show");
		Assert.Contains("textarea: Purchase failed, please check your network!", screen);
		Assert.False(Fresh.Find("Wait").active);
	}
}
