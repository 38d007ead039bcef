// Stand-in for the SIS store plug-in (billing service): answers unpaid unless a test sets IAPManager.paid; purchases kept in memory.
using System;
using System.Collections.Generic;

namespace SIS
{
	public class IAPObject
	{
		public string id;
		public string realPrice;
	}

	public static class IAPManager
	{
		// Set only by a test: then a purchase succeeds.
		public static bool paid;

		// The product list, filled by the host.
		public static List<IAPObject> products = new List<IAPObject>();

		public static event Action<string> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		public static void PurchaseProduct(string id)
		{
			if (!paid)
			{
				purchaseFailedEvent?.Invoke(id);
				return;
			}
			DBManager.SetToPurchased(id);
			purchaseSucceededEvent?.Invoke(id);
		}

		// The store holds no purchase of its own: only the closing "restore".
		public static void RestoreTransactions() => purchaseSucceededEvent?.Invoke("restore");

		public static IAPObject GetIAPObject(string id) => products.Find(p => p.id == id);
	}

	public static class DBManager
	{
		static List<string> purchased = new List<string>();

		public static void SetToPurchased(string id)
		{
			if (!purchased.Contains(id))
				purchased.Add(id);
		}

		public static List<string> GetAllPurchased() => new List<string>(purchased);
	}
}
