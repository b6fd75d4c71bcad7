/*
 * Builds the store catalogue for Soomla: the constructor makes one LifetimeVG per purchase id,
 * each bought through the market at 0.99 under the same name and description. The IStoreAssets
 * methods hand that array to the store and report no currencies, packs or categories. goods is
 * static, so each new instance replaces the catalogue that every instance returns.
 */
using UnityEngine;
using System;
using Soomla.Store;

namespace Soomla
	{
		public class SoomlaTest: IStoreAssets
		{
			#region assetDefs

			// Goods (Is a collection of Purchase Items)
			public static VirtualGood[] goods;

			#endregion
			
		 /// <summary>
		 /// The array has the same length as purchases, so an empty id list gives an empty
		 /// catalogue; each id serves as both the item id and the market product id.
		 /// </summary>
		 public SoomlaTest(string[] purchases)
			{
				goods=new VirtualGood[purchases.Length];
				for(int i = 0; i < purchases.Length; i++)
				{

					goods[i]= new LifetimeVG(
								"No Ads",                  					 									// name
							 	 "Test purchase of MANAGED item.", 											// description
								 purchases[i], 																// item id
								 new PurchaseWithMarket(new MarketItem(purchases[i], MarketItem.Consumable.CONSUMABLE,0.99)));					

					Debug.Log("purchaseID:"+ purchases[i]);

				}
				
				Debug.Log("Constructor Ends ..!");
				Debug.Log("Soomla Test Num of Purchase items in Goods Array- "+goods.Length);
		}

			
		#region IStoreAssets implementation
			
		/// <summary>
		/// The asset version is fixed at 0.
		/// </summary>
		public int GetVersion ()
		{
			return 0;
		}
			
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}
			
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}
			
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}

		public VirtualGood[] GetGoods() {

				Debug.Log("Get Goods call !");
		

			return goods;
		}

		
		#endregion
	}
}
