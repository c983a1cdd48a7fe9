// Stand-in for the store billing plug-ins (OneStore IAB and Prime31's Google IAB; no store here):
// billing always answers unpaid, so a purchase fails as cancelled. Only a test's own call may set
// GoogleIAB.Paid, after which a purchase succeeds. Billing is supported and lists the products asked for.
using System;
using System.Collections.Generic;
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
		GoogleIABManager.RaiseBillingSupported();
	}

	/// <summary>The store answers with its products for the skus asked (nothing owned).</summary>
	public static void queryInventory(string[] skus)
	{
		Debug.Log("Google billing: " + skus.Length + " products listed");
		GoogleIABManager.RaiseInventory(skus);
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

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	/// <summary>Message and store response code (1: cancelled by the user).</summary>
	public static event Action<string, int> purchaseFailedEvent;

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

	internal static void RaiseInventory(string[] skus)
	{
		List<GoogleSkuInfo> list = new List<GoogleSkuInfo>();
		foreach (string sku in skus) list.Add(new GoogleSkuInfo { productId = sku });
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(new List<GooglePurchase>(), list);
	}

	internal static void Raise(string sku)
	{
		if (GoogleIAB.Paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku }); }
		else if (purchaseFailedEvent != null) purchaseFailedEvent("User canceled", 1);
	}
}
