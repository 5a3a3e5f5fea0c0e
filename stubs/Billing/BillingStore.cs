// Stand-in for the app store's billing service (not rebuilt). It answers every purchase unpaid and
// restores nothing. Only a test's own call to SetPaid makes it answer paid: nothing in the game or
// the example calls it, and it makes no key.
using System;
using System.Collections.Generic;

namespace Billing
{
	public class StorePurchase
	{
		public string productId, data, signature;
		public bool paid;
	}

	public static class BillingStore
	{
		static bool paid;
		static readonly List<StorePurchase> bought = new List<StorePurchase>();

		public static void SetPaid(bool value)
		{
			paid = value;
			bought.Clear();
		}

		public static StorePurchase Purchase(string productId)
		{
			StorePurchase purchase = new StorePurchase { productId = productId, paid = paid };
			if (paid)
			{
				purchase.data = "order-" + (bought.Count + 1);
				purchase.signature = "test-signature";
				bought.Add(purchase);
			}
			Console.WriteLine("[store] " + productId + (paid ? ": paid" : ": not paid"));
			return purchase;
		}

		public static StorePurchase[] Restore()
		{
			Console.WriteLine("[store] restored " + bought.Count + " purchase(s)");
			return bought.ToArray();
		}
	}
}
