/*
 * Maps in-app purchase ids to store SKUs and forwards availability, ownership and buy requests to
 * the Android purchase layer. Initialise loads that layer and restores past transactions once per
 * process, guarded by a static flag.
 */
using UnityEngine;
using System;

public static class PurchaseManager
{
	private static bool Initialized = false;
	
	public static bool ProductIsAvailable( InAppPurchaseId id )
	{
		string ProductId = GetSKUFromId( id );

		// Linear scan that returns true on the first exact match of the SKU.
		foreach (String sku in AndroidPurchases.PurchasableItems) {
			if (sku == ProductId) {
				return true;
			}
		}
		return false;

	}
	
	public static string GetSKUFromId( InAppPurchaseId id)
	{
		switch (id) {
			case InAppPurchaseId.UnlockFullGame:
				return "com.drabelia.stridefiles.unlock";
		}
		
		return string.Empty;
	}
	
	public static bool HasBoughtProduct( InAppPurchaseId id )
	{
		return AndroidPurchases.HasPurchased (GetSKUFromId (id));
	}

	
	public static void BuyProduct( InAppPurchaseId id )
	{
		Debug.Log ("BuyProduct: " + id);
		AndroidPurchases.PurchaseItem (GetSKUFromId (id));
	}

	public static void RestoreTransactions()
	{
		// noop
	}

	private static void Initialise2()
	{
		AndroidPurchases.Load ();
		AndroidPurchases.RestoreTransactions ();
	}

	public static void Initialise()
	{
		// Later calls, such as each return to the main menu, do nothing.
		if (!Initialized) {
			Initialise2();
			Initialized = true;
		}

	}

}
