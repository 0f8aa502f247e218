using System;
using System.Globalization;
using Soomla.Store;
using UnityEngine;

namespace ElneRex.Store
{
	/// <summary>
	/// The game's side of the store plug-in. Opens the store with the FatStore catalogue in Awake, so
	/// the store can be asked about items from then on (create it before anything that asks);
	/// answers balances and prices, gives items for free, and runs one real-money purchase at a
	/// time, ending it through the callbacks it was started with once the plug-in answers.
	/// </summary>
	public class cFatStoreManager : MonoBehaviour
	{
		public delegate void StartPurchaseCallback();
		public delegate void SuccessfulPurchaseCallback();
		public delegate void FailedPurchaseCallback();

		// A currency given for free: currency id, amount, reason. The catalogue has no currencies,
		// so nothing raises it yet.
		public static Action<string, int, string> OnGiveCurrencyForFree;
		// An item given for free: item id, reason, and whether to keep it out of the analytics.
		public static Action<string, string, bool> OnGiveItemForFree;

		// Prices in the catalogue are in pounds, as the fallback prices that callers give are.
		const string ms_CurrencySymbol = "£";

		// The purchase that is running: its item and the callbacks that end it.
		private bool m_bPurchasing = false;
		private string m_PurchaseItemId = null;
		private SuccessfulPurchaseCallback m_OnPurchaseSuccess = null;
		private FailedPurchaseCallback m_OnPurchaseFailed = null;

		private static cFatStoreManager ms_Instance = null;

		public static cFatStoreManager GetInstance()
		{
			return ms_Instance;
		}

		void Awake()
		{
			ms_Instance = this;

			StoreEvents.OnItemPurchased += OnItemPurchased;
			StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
			StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;

			SoomlaStore.Initialize(new FatStore());
		}

		void OnDestroy()
		{
			ms_Instance = null;

			StoreEvents.OnItemPurchased -= OnItemPurchased;
			StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
			StoreEvents.OnUnexpectedStoreError -= OnUnexpectedStoreError;
		}

		/// <summary>
		/// How many of the item are owned. Throws for an id that the catalogue does not hold.
		/// </summary>
		public int GetItemBalance(string ItemId)
		{
			return StoreInventory.GetItemBalance(ItemId);
		}

		/// <summary>
		/// The item's price as shown to the player (e.g. "£1.99"): the catalogue's market price, or
		/// FallbackPrice when the catalogue has no market price for the id.
		/// </summary>
		public string GetItemCost(string ItemId, string FallbackPrice)
		{
			PurchaseWithMarket Market = null;
			try
			{
				PurchasableVirtualItem Item = StoreInfo.GetItemByItemId(ItemId) as PurchasableVirtualItem;
				if (Item != null)
				{
					Market = Item.PurchaseType as PurchaseWithMarket;
				}
			}
			catch (System.Collections.Generic.KeyNotFoundException)
			{
			}

			if (Market == null)
			{
				return FallbackPrice;
			}
			return ms_CurrencySymbol + Market.MarketPrice.ToString("0.00", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gives a balance of one of the item when none is owned, and tells OnGiveItemForFree (with
		/// bSilent). Nothing happens when it is owned. Throws for an id that the catalogue does not
		/// hold. The last flag is kept for the callers' signature: its one caller passes false, and
		/// nothing here depends on it.
		/// </summary>
		public void GiveItemForFreeIfNotOwned(string ItemId, string Reason, bool bSilent, bool bUnusedFlag)
		{
			if (StoreInventory.GetItemBalance(ItemId) > 0)
			{
				return;
			}

			StoreInventory.GiveItem(ItemId, 1);
			if (OnGiveItemForFree != null)
			{
				OnGiveItemForFree(ItemId, Reason, bSilent);
			}
		}

		/// <summary>
		/// Buys the item with real money through the store plug-in: calls OnStart, then OnSuccess
		/// once the item is given or OnFailed when the purchase is cancelled or the store fails.
		/// While a purchase runs, another request fails at once (OnFailed) and the first goes on.
		/// Throws, before anything starts, for an id that the catalogue does not hold. The flag is
		/// kept for the callers' signature: its one caller passes true, and nothing here depends on it.
		/// </summary>
		public void StartPurchaseItem(string ItemId, bool bUnusedFlag, StartPurchaseCallback OnStart, SuccessfulPurchaseCallback OnSuccess, FailedPurchaseCallback OnFailed)
		{
			if (m_bPurchasing)
			{
				OnFailed();
				return;
			}

			// Every item that can be bought is sold through the market under a product id.
			PurchasableVirtualItem Item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(ItemId);
			string ProductId = ((PurchaseWithMarket)Item.PurchaseType).ProductId;

			m_bPurchasing = true;
			m_PurchaseItemId = ItemId;
			m_OnPurchaseSuccess = OnSuccess;
			m_OnPurchaseFailed = OnFailed;

			OnStart();
			// The plug-in answers through its events, at once or later.
			SoomlaStore.BuyMarketItem(ProductId, string.Empty);
		}

		// The item has been given: the purchase succeeded.
		void OnItemPurchased(PurchasableVirtualItem Item, string Payload)
		{
			if (m_bPurchasing && Item.ItemId == m_PurchaseItemId)
			{
				EndPurchase(true);
			}
		}

		void OnMarketPurchaseCancelled(PurchasableVirtualItem Item)
		{
			if (m_bPurchasing && Item.ItemId == m_PurchaseItemId)
			{
				EndPurchase(false);
			}
		}

		void OnUnexpectedStoreError(int ErrorCode)
		{
			if (m_bPurchasing)
			{
				EndPurchase(false);
			}
		}

		// Clears the running purchase before calling back, so a callback may start the next one.
		void EndPurchase(bool bSuccess)
		{
			SuccessfulPurchaseCallback OnSuccess = m_OnPurchaseSuccess;
			FailedPurchaseCallback OnFailed = m_OnPurchaseFailed;

			m_bPurchasing = false;
			m_PurchaseItemId = null;
			m_OnPurchaseSuccess = null;
			m_OnPurchaseFailed = null;

			if (bSuccess)
			{
				OnSuccess();
			}
			else
			{
				OnFailed();
			}
		}
	}
}
