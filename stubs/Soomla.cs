// A plain stand-in for the Soomla store plug-in (in-app billing). It sells nothing and answers
// unpaid: no call here buys, and only a test that invokes StoreEvents itself fires a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
		VirtualGood[] GetGoods ();
	}

	public static class SoomlaStore {
		/// <summary>
		/// Only logs the goods count; the Soomla store's Initialize also sets up the store and its
		/// billing service.
		/// </summary>
		public static void Initialize (IStoreAssets storeAssets) {
			Debug.Log ("Store initialized with " + storeAssets.GetGoods ().Length + " goods, none bought");
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<string> OnUnexpectedErrorInStore;
	}

	public class PurchasableVirtualItem {
		public string ItemId;
	}

	public class VirtualGood : PurchasableVirtualItem {
	}

	public class LifetimeVG : VirtualGood {
		/// <summary>
		/// Keeps only the item id and ignores name, description and purchase type, which Soomla's
		/// class keeps.
		/// </summary>
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) {
			ItemId = itemId;
		}
	}

	public class PurchaseWithMarket {
		public PurchaseWithMarket (MarketItem marketItem) {
		}
	}

	public class MarketItem {
		public enum Consumable { CONSUMABLE }

		public MarketItem (string productId, Consumable consumable, double price) {
		}
	}

	public class VirtualCurrency {
	}

	public class VirtualCurrencyPack {
	}

	public class VirtualCategory {
	}
}
