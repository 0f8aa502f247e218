// Stand-in for the billing plug-in's StoreEvents: the static events through which the store tells
// the game how a purchase went. SoomlaStore raises them.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		// A market purchase has begun (the app store's sheet is up).
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		// The player closed the sheet without paying.
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		// The app store took the payment: the item, the payload the purchase was started with, and
		// the store's extra details.
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		// The item has been given (after any payment): the item and the payload.
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		// The store failed; the argument is a SoomlaErrorCodes value.
		public static Action<int> OnUnexpectedStoreError = delegate { };
	}
}
