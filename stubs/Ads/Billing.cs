// Stand-in for the app store's billing service: it answers unpaid (the purchase fails, nothing is
// restored) unless a test's own call puts that product id in PaidProducts.
using System;
using System.Collections.Generic;

namespace Billing
{
	public enum PurchaseResult
	{
		Paid,
		Failed,
		Cancelled
	}

	public static class Store
	{
		public static readonly HashSet<string> PaidProducts = new HashSet<string>();

		public static void Buy(string productId, Action<string, PurchaseResult> onResult)
		{
			PurchaseResult result = PaidProducts.Contains(productId) ? PurchaseResult.Paid : PurchaseResult.Failed;
			Console.WriteLine("[store] buy " + productId + ": " + result);
			onResult(productId, result);
		}

		public static void Restore(Action<string> onRestored)
		{
			Console.WriteLine("[store] restore: " + PaidProducts.Count + " found");
			foreach (string productId in PaidProducts)
			{
				onRestored(productId);
			}
		}
	}
}
