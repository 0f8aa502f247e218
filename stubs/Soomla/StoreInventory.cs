// Stand-in for the billing plug-in's StoreInventory: the balance of each catalogue item. Balances are
// kept in PlayerPrefs and saved at each change, as the plug-in keeps them in its own storage.
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		private const string BalanceKeyPrefix = "Soomla.Store.Balance.";

		/// <summary>
		/// How many of the item are owned; throws KeyNotFoundException for an id not in the catalogue.
		/// </summary>
		public static int GetItemBalance(string itemId)
		{
			VirtualItem Item = StoreInfo.GetItemByItemId(itemId);
			return PlayerPrefs.GetInt(BalanceKeyPrefix + Item.ItemId);
		}

		/// <summary>
		/// Adds to the item's balance and saves it; throws KeyNotFoundException for an id not in the
		/// catalogue.
		/// </summary>
		public static void GiveItem(string itemId, int amount)
		{
			VirtualItem Item = StoreInfo.GetItemByItemId(itemId);
			PlayerPrefs.SetInt(BalanceKeyPrefix + Item.ItemId, GetItemBalance(itemId) + amount);
			PlayerPrefs.Save();
		}
	}
}
