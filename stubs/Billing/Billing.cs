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
		if (Paid) GoogleIABManager.Raise(GoogleIABManager.purchaseSucceededEvent, new GooglePurchase { productId = sku });
		else if (GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent("User canceled", 1);
	}
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
}
