/*
 * Keeps the "RMB" currency and the per-food counts in PlayerPrefs, and mirrors the currency in
 * Config.RMB.
 */
using UnityEngine;

public class Purchases
{
    public Purchases()
    {

    }
    
    public void PayMoney(float money, int gamecoins)
    {
        if(VerificationPay(money))
            AddRMB(gamecoins);
    }

    bool VerificationPay(float money)
    {
        return true;
    }

    /// <summary>
    /// The spend is capped at Config.RMB and rounded down to a multiple of PURCHASES_RATIO. With a
    /// ratio of 10 and 25 requested, 2 food are added and 20 is deducted.
    /// </summary>
    public void PayMoney(int RMB , int foodID)
    {
        if (RMB > Config.RMB)
            RMB = Config.RMB;

        int amount = RMB / Config.PURCHASES_RATIO;

        RMB = amount * Config.PURCHASES_RATIO;
        AddRMB(-RMB);
        AddFood(amount, foodID);
    }

    public void AddFood(int amount , int foodID)
    {
        PlayerPrefs.SetInt("Food" + foodID , PlayerPrefs.GetInt("Food" + foodID) + amount);
    }

    public int GetFood(int foodID)
    {
        return PlayerPrefs.GetInt("Food" + foodID);
    }

    /// <summary>
    /// Negative values deduct. The stored value and Config.RMB are changed by the same amount.
    /// </summary>
    public void AddRMB(int rmb)
    {
        PlayerPrefs.SetInt("RMB", PlayerPrefs.GetInt("RMB") + rmb);
        Config.RMB = Config.RMB + rmb;
    }

    public int GetRMB()
    {
        return PlayerPrefs.GetInt("RMB");
    }
}
