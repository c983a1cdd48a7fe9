// Stand-in for the store billing plug-ins (OneStore IAB and Prime31's Google IAB; no store here):
// billing always answers unpaid, so a purchase fails as cancelled. Only a test's own call may set
// GoogleIAB.Paid, after which a purchase succeeds.
using System;
using UnityEngine;

public class OneStoreIABManager : MonoBehaviour
{
	public void Init(string appId)
	{
		Debug.Log("OneStore billing: not available");
	}

	public void Destroy() { }
}

public static class GoogleIAB
{
	/// <summary>Set by tests only.</summary>
	public static bool Paid;

	public static void init(string publicKey)
	{
		Debug.Log("Google billing: started");
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("Google billing: purchase " + sku + (Paid ? " paid" : " cancelled"));
		GoogleIABManager.Raise(sku);
	}
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	/// <summary>Message and store response code (1: cancelled by the user).</summary>
	public static event Action<string, int> purchaseFailedEvent;

	internal static void Raise(string sku)
	{
		if (GoogleIAB.Paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku }); }
		else if (purchaseFailedEvent != null) purchaseFailedEvent("User canceled", 1);
	}
}
