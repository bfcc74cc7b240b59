// Stand-in for the app store's in-app purchasing (no store is here): it knows only the products a test gives it (none
// otherwise) and answers every purchase unpaid, unless a test sets Pays and it has the product.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// A store product's price, as the store gives it.
	/// </summary>
	public class StoreProduct
	{
		public string Id;
		public float Price;
		public string PriceString;
		public string CurrencyCode;
	}

	public static class AppStore
	{
		private static Action s_onProductsReceived;

		/// <summary>
		/// The product data the store has answered, by product id.
		/// </summary>
		public static readonly Dictionary<string, StoreProduct> Products = new Dictionary<string, StoreProduct>();

		/// <summary>
		/// Set by a test only: purchases of the store's products are then paid.
		/// </summary>
		public static bool Pays;

		/// <summary>
		/// The game's listener for product data: called now if the store has any, and each time a test adds one.
		/// </summary>
		public static void Initialize(Action a_onProductsReceived)
		{
			s_onProductsReceived = a_onProductsReceived;
			if (Products.Count > 0)
			{
				a_onProductsReceived();
			}
		}

		public static void AddProduct(StoreProduct a_product)
		{
			Products[a_product.Id] = a_product;
			s_onProductsReceived?.Invoke();
		}

		/// <summary>
		/// How many restores the game has asked for.
		/// </summary>
		public static int Restores;

		/// <summary>
		/// Asks the store to hand back the purchases of earlier installs: it keeps none, so nothing is restored.
		/// </summary>
		public static void RestorePurchases()
		{
			Restores++;
			Debug.Log("AppStore: restore purchases, none to restore");
		}

		public static void Purchase(string a_productId, Action<bool> a_onResult)
		{
			bool t_paid = Pays && Products.ContainsKey(a_productId);
			Debug.Log("AppStore: purchase of " + a_productId + (t_paid ? " paid" : " not paid"));
			a_onResult(t_paid);
		}
	}
}
