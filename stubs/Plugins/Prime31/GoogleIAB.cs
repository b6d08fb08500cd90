// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). There is no Play Store here: billing answers as a store where this player owns
// nothing. init reports billing supported, an inventory query answers no purchases and no product
// details, a purchase request always ends in purchaseFailedEvent and a consume in
// consumePurchaseFailedEvent. Nothing here pays for a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { PURCHASED, CANCELED, REFUNDED }
	public string productId;
	public string signature;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
	public string priceCurrencyCode;
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	public static void init(string publicKey) => GoogleIABManager.billingSupportedEvent?.Invoke();

	public static void setAutoVerifySignatures(bool shouldVerify) { }

	public static void queryInventory(string[] skus) =>
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[GoogleIAB] purchase of " + sku + " requested: no payment here");
		GoogleIABManager.purchaseFailedEvent?.Invoke("Unable to buy item " + sku, 6);
	}

	public static void consumeProduct(string sku) => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku);

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus) consumeProduct(sku);
	}
}
