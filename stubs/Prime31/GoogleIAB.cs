// Stand-in for the Prime31 Google in-app billing and Etcetera plug-ins. Not a store: no network.
// Does: answers every call at once through the GoogleIABManager events, as a store where nothing
// is paid: queryInventory lists the asked ids and no purchase, purchaseProduct fails with
// response 1 (user cancelled), consumeProduct fails. Only a test may set GoogleIAB.answersPaid to
// make purchases and consumes succeed. Utils.logObject and EtceteraAndroid.showAlert only log.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string productId;
		public GooglePurchaseState purchaseState;

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId + ", purchaseState: " + purchaseState;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString()
		{
			return "<GoogleSkuInfo> productId: " + productId;
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable 0067 // never raised: the stand-in's inventory query always succeeds
		public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore 0067
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
		internal static void PurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeSucceeded(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		/// <summary>For tests only: when true the store answers paid. Nothing in the game or host
		/// sets it. A bought no_ads is remembered for the rest of the process.</summary>
		public static bool answersPaid;

		private static bool noAdsBought;

		public static void init(string publicKey)
		{
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string id in skus ?? new string[0])
			{
				infos.Add(new GoogleSkuInfo { productId = id });
				if (answersPaid && noAdsBought && id == "no_ads")
					purchases.Add(Purchase(id));
			}
			GoogleIABManager.QueryInventorySucceeded(purchases, infos);
		}

		public static void purchaseProduct(string productId)
		{
			if (!answersPaid)
			{
				GoogleIABManager.PurchaseFailed("User cancelled (stand-in store: nothing is paid)", 1);
				return;
			}
			if (productId == "no_ads")
				noAdsBought = true;
			GoogleIABManager.PurchaseSucceeded(Purchase(productId));
		}

		public static void consumeProduct(string productId)
		{
			if (answersPaid)
				GoogleIABManager.ConsumeSucceeded(Purchase(productId));
			else
				GoogleIABManager.ConsumeFailed("Stand-in store: nothing to consume for " + productId);
		}

		private static GooglePurchase Purchase(string productId)
		{
			return new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}
			foreach (object item in items)
				Debug.Log(item == null ? "null" : item.ToString());
		}
	}

	public static class EtceteraAndroid
	{
		public static void showAlert(string title, string message, string positiveButton)
		{
			Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "]");
		}
	}
}
