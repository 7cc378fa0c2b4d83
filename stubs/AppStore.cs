// Stand-in for the app store's billing service: it answers a purchase on a later frame, and answers unpaid
// (OnPurchaseCancelled) unless a test's own call has set it to paid.
using UnityEngine;

public static class AppStore
{
	static bool paid;

	/// <summary>For tests only.</summary>
	public static void SetPaid(bool value) { paid = value; }

	public static void Purchase(string productId, GameObject buyer)
	{
		bool answer = paid;
		Engine.NextFrame(() =>
		{
			if (answer) buyer.SendMessage("OnPurchaseCompleted", productId);
			else buyer.SendMessage("OnPurchaseCancelled", "cancelled");
		});
	}
}
