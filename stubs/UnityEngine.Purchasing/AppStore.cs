// Stand-in for the app store's in-app purchasing (no store is here): it knows only the products a test gives it (none
// otherwise) and answers every purchase unpaid, unless a test sets Pays and it has the product. Like the store account, it
// remembers what it was paid for across installs, and a restore hands that back.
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
		private static Action<string> s_onRestored;
		private static readonly HashSet<string> s_paidFor = new HashSet<string>();

		/// <summary>
		/// The product data the store has answered, by product id.
		/// </summary>
		public static readonly Dictionary<string, StoreProduct> Products = new Dictionary<string, StoreProduct>();

		/// <summary>
		/// Set by a test only: purchases of the store's products are then paid.
		/// </summary>
		public static bool Pays;

		/// <summary>
		/// The game's listeners: for product data, called now if the store has any and each time a test adds one; for
		/// each product id a restore hands back.
		/// </summary>
		public static void Initialize(Action a_onProductsReceived, Action<string> a_onRestored)
		{
			s_onProductsReceived = a_onProductsReceived;
			s_onRestored = a_onRestored;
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
		/// Hands back, one by one, each product id that the store was paid for on this or an earlier install.
		/// </summary>
		public static void RestorePurchases()
		{
			Restores++;
			Debug.Log("AppStore: restore purchases, " + s_paidFor.Count + " to restore");
			foreach (string t_productId in s_paidFor)
			{
				s_onRestored(t_productId);
			}
		}

		/// <summary>
		/// Set by a test only: a new store account, which was never paid.
		/// </summary>
		public static void NewAccount()
		{
			s_paidFor.Clear();
		}

		public static void Purchase(string a_productId, Action<bool> a_onResult)
		{
			bool t_paid = Pays && Products.ContainsKey(a_productId);
			Debug.Log("AppStore: purchase of " + a_productId + (t_paid ? " paid" : " not paid"));
			if (t_paid)
			{
				s_paidFor.Add(a_productId);
			}
			a_onResult(t_paid);
		}
	}
}
