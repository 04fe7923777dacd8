// Stand-in for the Prime31 Google billing plug-in (namespace Prime31): GoogleIAB calls raise
// GoogleIABManager's events on the next frame, from a hidden runner object. Billing is supported,
// nothing is listed or owned, and every purchase answers unpaid unless a test's own call
// (ListProductForTest, PayForTest) says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Prime31 {

	/// <summary>
	/// Holds only the product id, the raw purchase JSON and the signature, while Prime31's
	/// GooglePurchase also exposes fields read from that JSON, such as orderId and purchaseToken.
	/// </summary>
	public class GooglePurchase {

		public string productId { get; private set; }
		public string originalJson { get; private set; }
		public string signature { get; private set; }

		public GooglePurchase (string productId, string originalJson, string signature) {
			this.productId = productId;
			this.originalJson = originalJson;
			this.signature = signature;
		}

		public override string ToString () {
			return "<GooglePurchase> productId: " + productId + ", originalJson: " + originalJson + ", signature: " + signature;
		}
	}

	/// <summary>
	/// Holds only the product id and price, while Prime31's GoogleSkuInfo also carries the title,
	/// description and type that Google Play lists for the product.
	/// </summary>
	public class GoogleSkuInfo {

		public string productId { get; private set; }
		public string price { get; private set; }

		public GoogleSkuInfo (string productId, string price) {
			this.productId = productId;
			this.price = price;
		}

		public override string ToString () {
			return "<GoogleSkuInfo> productId: " + productId + ", price: " + price;
		}
	}

	public static class Utils {

		// A list is written one element a line.
		public static void logObject (object obj) {
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string) {
				Debug.Log (obj);
				return;
			}
			foreach (object item in items) {
				Debug.Log (item);
			}
		}
	}

	public static class GoogleIABManager {

// billingNotSupported, queryInventoryFailed and purchaseSucceeded are never raised: billing is
// always supported here and a purchase only completes awaiting verification.
#pragma warning disable 0067
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 0067

		internal static void RaiseBillingSupported () {
			if (billingSupportedEvent != null) {
				billingSupportedEvent ();
			}
		}

		internal static void RaiseQueryInventorySucceeded (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
			if (queryInventorySucceededEvent != null) {
				queryInventorySucceededEvent (purchases, skus);
			}
		}

		internal static void RaisePurchaseCompleteAwaitingVerification (string purchaseData, string signature) {
			if (purchaseCompleteAwaitingVerificationEvent != null) {
				purchaseCompleteAwaitingVerificationEvent (purchaseData, signature);
			}
		}

		internal static void RaisePurchaseFailed (string error, int response) {
			if (purchaseFailedEvent != null) {
				purchaseFailedEvent (error, response);
			}
		}

		internal static void RaiseConsumePurchaseSucceeded (GooglePurchase purchase) {
			if (consumePurchaseSucceededEvent != null) {
				consumePurchaseSucceededEvent (purchase);
			}
		}

		internal static void RaiseConsumePurchaseFailed (string error) {
			if (consumePurchaseFailedEvent != null) {
				consumePurchaseFailedEvent (error);
			}
		}
	}

	// The store decides at the call; its answer arrives on the next frame.
	public static class GoogleIAB {

		class Runner : MonoBehaviour {
			void Update () {
				GoogleIAB.AnswerQueued ();
			}
		}

		/// <summary>
		/// Every purchase carries this one fixed signature, unlike Google Play, which signs each
		/// purchase's own data with the app's key.
		/// </summary>
		const string Signature = "stand-in-signature";

		static List<KeyValuePair<float, Action>> queue = new List<KeyValuePair<float, Action>> ();
		static Dictionary<string, string> owned = new Dictionary<string, string> ();	// sku -> purchase data
		static Dictionary<string, string> listed = new Dictionary<string, string> ();	// sku -> price
		static bool paid;
		static int orders;
		static GameObject runner;

		public static void init (string publicKey) {
			Queue (() => GoogleIABManager.RaiseBillingSupported ());
		}

		public static void queryInventory (string[] skus) {
			List<GooglePurchase> purchases = new List<GooglePurchase> ();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo> ();
			foreach (string sku in skus) {
				if (owned.ContainsKey (sku)) {
					purchases.Add (new GooglePurchase (sku, owned [sku], Signature));
				}
				if (listed.ContainsKey (sku)) {
					infos.Add (new GoogleSkuInfo (sku, listed [sku]));
				}
			}
			Queue (() => GoogleIABManager.RaiseQueryInventorySucceeded (purchases, infos));
		}

		public static void purchaseProduct (string sku) {
			if (owned.ContainsKey (sku)) {
				Queue (() => GoogleIABManager.RaisePurchaseFailed ("Item Already Owned", 7));
			} else if (!paid) {
				Queue (() => GoogleIABManager.RaisePurchaseFailed ("Purchase canceled: unpaid", 1));
			} else {
				orders++;
				// The purchase data holds only orderId, productId and purchaseState, while Google
				// Play's purchase JSON also carries fields such as packageName, purchaseTime and
				// purchaseToken.
				JsonObject data = new JsonObject ();
				data ["orderId"] = "GPA.STANDIN-" + orders;
				data ["productId"] = sku;
				data ["purchaseState"] = 0;
				string purchaseData = data.ToJsonString ();
				owned [sku] = purchaseData;
				Queue (() => GoogleIABManager.RaisePurchaseCompleteAwaitingVerification (purchaseData, Signature));
			}
		}

		public static void consumeProduct (string sku) {
			string purchaseData;
			if (owned.TryGetValue (sku, out purchaseData)) {
				owned.Remove (sku);
				GooglePurchase purchase = new GooglePurchase (sku, purchaseData, Signature);
				Queue (() => GoogleIABManager.RaiseConsumePurchaseSucceeded (purchase));
			} else {
				Queue (() => GoogleIABManager.RaiseConsumePurchaseFailed ("Consume failed: " + sku + " is not owned"));
			}
		}

		// Test-only: the store lists the product at this price.
		public static void ListProductForTest (string sku, string price) {
			listed [sku] = price;
		}

		// Test-only: later purchases are paid (true) or answer unpaid (false).
		public static void PayForTest (bool paid) {
			GoogleIAB.paid = paid;
		}

		static void Queue (Action answer) {
			queue.Add (new KeyValuePair<float, Action> (Time.time, answer));
			if (runner == null) {
				runner = new GameObject ("~BillingRunner");
				UnityEngine.Object.DontDestroyOnLoad (runner);
				runner.AddComponent<Runner> ();
			}
		}

		// Only calls made on an earlier frame are answered.
		static void AnswerQueued () {
			List<KeyValuePair<float, Action>> due = queue.FindAll (call => call.Key < Time.time);
			queue.RemoveAll (call => call.Key < Time.time);
			foreach (KeyValuePair<float, Action> call in due) {
				call.Value ();
			}
		}

		internal static void ResetState () {
			queue.Clear ();
			owned.Clear ();
			listed.Clear ();
			paid = false;
			orders = 0;
			runner = null;
		}
	}
}
