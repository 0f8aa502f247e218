// Stand-in for the billing plug-in's SoomlaStore: opens the store with the game's catalogue, runs
// market purchases and restores earlier ones. There is no app store here: a market purchase is
// cancelled by the player unless a test has set TestMarketPurchasesPay, and restoring finds nothing.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		/// <summary>
		/// Test hook, false by default: while true, every market purchase is paid. Set only by a
		/// test's own code (and reset by it); nothing in the game, the host or a setting sets it.
		/// </summary>
		public static bool TestMarketPurchasesPay = false;

		/// <summary>
		/// Opens the store with this catalogue (again, replacing the last one, when a new scene
		/// opens it).
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
		}

		/// <summary>
		/// Buys the item sold under this product id with real money, raising the store events as
		/// the purchase goes: started, then cancelled; or, when paid, market purchase, the item
		/// given (a balance of one more), then item purchased. Throws KeyNotFoundException for a
		/// product id that no catalogue item has.
		/// </summary>
		public static void BuyMarketItem(string productId, string payload)
		{
			PurchasableVirtualItem Item = StoreInfo.GetPurchasableItemWithProductId(productId);
			string Price = ((PurchaseWithMarket)Item.PurchaseType).MarketPrice.ToString("0.00", CultureInfo.InvariantCulture);

			StoreEvents.OnMarketPurchaseStarted(Item);
			if (!TestMarketPurchasesPay)
			{
				Console.WriteLine("[store] buy " + Item.Name + " (" + productId + ") for " + Price + ": cancelled, not paid");
				StoreEvents.OnMarketPurchaseCancelled(Item);
				return;
			}

			Console.WriteLine("[store] buy " + Item.Name + " (" + productId + ") for " + Price + ": paid");
			StoreEvents.OnMarketPurchase(Item, payload, new Dictionary<string, string>());
			StoreInventory.GiveItem(Item.ItemId, 1);
			StoreEvents.OnItemPurchased(Item, payload);
		}

		/// <summary>
		/// Asks the app store for the purchases made before; there are none here, so no balance
		/// changes.
		/// </summary>
		public static void RestoreTransactions()
		{
			Console.WriteLine("[store] restore purchases: nothing to restore");
		}
	}
}
