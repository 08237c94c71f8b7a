// Stand-in for the in-app billing plug-in: no store is reached and it answers unpaid. The store
// offers no SKU and nothing is bought, unless a test's own call adds one to PurchasableItems or
// PurchasedItems; a purchase never goes through.
using System;
using System.Collections.Generic;

public static class AndroidPurchases
{
	public static List<string> PurchasableItems = new List<string>();
	public static List<string> PurchasedItems = new List<string>();

	public static bool HasPurchased( string sku )
	{
		return PurchasedItems.Contains( sku );
	}

	public static void PurchaseItem( string sku )
	{
		Console.WriteLine( "AndroidPurchases: the purchase of " + sku + " did not go through" );
	}

	public static void Load()
	{
		Console.WriteLine( "AndroidPurchases.Load" );
	}

	public static void RestoreTransactions()
	{
		Console.WriteLine( "AndroidPurchases.RestoreTransactions: nothing bought to restore" );
	}
}
