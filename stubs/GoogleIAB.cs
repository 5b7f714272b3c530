// Stand-in for the Google Play billing plugin (GoogleIAB): a plain billing stand-in written for this
// project. It answers unpaid: purchases fail, unless a test itself sets GoogleIAB.paidForTests.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	// Set only by a test's own call: then purchases succeed.
	public static bool paidForTests;

	static readonly List<string> bought = new List<string>();

	public static void init(string key)
	{
		// The key is ignored and billing is reported supported at once, within the call, whereas
		// the Play billing plugin sets billing up with that key and can answer with
		// billingNotSupportedEvent.
		GoogleIABManager.RaiseBillingSupported();
	}

	// Owns nothing: an empty purchase list and one unpriced GoogleSkuInfo per asked sku.
	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus ?? new string[0])
			infos.Add(new GoogleSkuInfo { productId = sku, price = "" });
		GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), infos);
	}

	public static void purchaseProduct(string sku)
	{
		UnityEngine.Debug.Log("GoogleIAB: purchase " + sku + (paidForTests ? " (paid)" : " (unpaid)"));
		if (!paidForTests)
		{
			GoogleIABManager.RaisePurchaseFailed("purchase not paid: " + sku, 1);
			return;
		}
		bought.Add(sku);
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		// Only skus bought through this stub since launch can be consumed, because the bought list
		// lives in memory and is never saved.
		if (bought.Remove(sku))
			GoogleIABManager.RaiseConsumeSucceeded(new GooglePurchase { productId = sku });
		else
			GoogleIABManager.RaiseConsumeFailed("not bought: " + sku);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
#pragma warning disable CS0067 // never raised: billing is always supported and the inventory always answers
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0067

	internal static void RaiseBillingSupported() { Raise(billingSupportedEvent, h => h()); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { Raise(purchaseSucceededEvent, h => h(p)); }
	internal static void RaisePurchaseFailed(string message, int response) { Raise(purchaseFailedEvent, h => h(message, response)); }
	internal static void RaiseConsumeSucceeded(GooglePurchase p) { Raise(consumePurchaseSucceededEvent, h => h(p)); }
	internal static void RaiseConsumeFailed(string message) { Raise(consumePurchaseFailedEvent, h => h(message)); }

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Raise(queryInventorySucceededEvent, h => h(purchases, skus));
	}

	// Calls each handler, skipping those whose object was destroyed (subscribers never unsubscribe).
	static void Raise<T>(T handlers, Action<T> call) where T : Delegate
	{
		if (handlers == null)
			return;
		foreach (Delegate handler in handlers.GetInvocationList())
		{
			if (handler.Target is UnityEngine.Object o && !o)
				continue;
			call((T)handler);
		}
	}
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}
