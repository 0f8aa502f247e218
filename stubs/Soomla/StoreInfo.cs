// Stand-in for the billing plug-in's StoreInfo: the catalogue that the store was opened with
// (SoomlaStore.Initialize), looked up by id.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreInfo
	{
		private static Dictionary<string, VirtualItem> ms_Items = new Dictionary<string, VirtualItem>();
		private static List<VirtualCategory> ms_Categories = new List<VirtualCategory>();

		// Replaces the catalogue with the given one: its currencies, goods and currency packs, and
		// its categories.
		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			ms_Items = new Dictionary<string, VirtualItem>();
			foreach (VirtualCurrency Currency in storeAssets.GetCurrencies())
			{
				ms_Items[Currency.ItemId] = Currency;
			}
			foreach (VirtualGood Good in storeAssets.GetGoods())
			{
				ms_Items[Good.ItemId] = Good;
			}
			foreach (VirtualCurrencyPack Pack in storeAssets.GetCurrencyPacks())
			{
				ms_Items[Pack.ItemId] = Pack;
			}
			ms_Categories = new List<VirtualCategory>(storeAssets.GetCategories());
		}

		/// <summary>
		/// The item with this id; throws KeyNotFoundException for an id that the catalogue does not
		/// hold, and for every id before the store is opened.
		/// </summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem Item;
			if (itemId != null && ms_Items.TryGetValue(itemId, out Item))
			{
				return Item;
			}
			throw new KeyNotFoundException("No virtual item with id '" + itemId + "' in the store");
		}

		/// <summary>
		/// The first category that lists this good, or null.
		/// </summary>
		public static VirtualCategory GetCategoryForVirtualGood(string goodItemId)
		{
			foreach (VirtualCategory Category in ms_Categories)
			{
				if (Category.GoodItemIds != null && Category.GoodItemIds.Contains(goodItemId))
				{
					return Category;
				}
			}
			return null;
		}

		// The item sold under this app store product id; throws KeyNotFoundException if none is.
		internal static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			foreach (VirtualItem Item in ms_Items.Values)
			{
				PurchasableVirtualItem Purchasable = Item as PurchasableVirtualItem;
				if (Purchasable != null)
				{
					PurchaseWithMarket Market = Purchasable.PurchaseType as PurchaseWithMarket;
					if (Market != null && Market.ProductId == productId)
					{
						return Purchasable;
					}
				}
			}
			throw new KeyNotFoundException("No item with product id '" + productId + "' in the store");
		}
	}
}
