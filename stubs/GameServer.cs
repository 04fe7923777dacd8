// Stand-in for the game's own server, reached through ServerCallHandler: it refuses every receipt
// unless a test's own call lets it accept, and it keeps the weapon-upgrade totals it is sent.
using System;
using System.Collections;
using System.Text.Json;

public static class GameServer {

	// status 0 = Success, 1 = Failed
	public class Answer {
		public int status;
		public string message;
		public string productId;
	}

	// What the last UpgradeItems carried.
	public static int ReceivedCashDelta, ReceivedGoldDelta;

	static bool acceptReceipts;

	// The request is handled when sent; the answer comes back a frame later.
	public static IEnumerator VerifyReceipt (string purchaseData, string signature, Action<Answer> onAnswer) {
		Answer answer = new Answer ();
		answer.productId = acceptReceipts ? ProductIdOf (purchaseData) : null;
		answer.status = answer.productId != null ? 0 : 1;
		answer.message = answer.productId != null ? "receipt accepted" : "receipt refused";
		yield return null;
		onAnswer (answer);
	}

	public static IEnumerator UpgradeItems (int cashDelta, int goldDelta, Action<Answer> onAnswer) {
		ReceivedCashDelta = cashDelta;
		ReceivedGoldDelta = goldDelta;
		Answer answer = new Answer ();
		answer.status = 0;
		answer.message = "upgrade saved";
		yield return null;
		onAnswer (answer);
	}

	// Test-only: the server accepts receipts (true) or refuses them (false).
	public static void AcceptReceiptsForTest (bool accept) {
		acceptReceipts = accept;
	}

	// The "productId" of the purchase data, or null when it is missing or the JSON is invalid.
	static string ProductIdOf (string purchaseData) {
		try {
			using (JsonDocument doc = JsonDocument.Parse (purchaseData ?? "")) {
				JsonElement id;
				if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty ("productId", out id) && id.ValueKind == JsonValueKind.String) {
					return id.GetString ();
				}
			}
		} catch (JsonException) {
		}
		return null;
	}

	internal static void ResetState () {
		acceptReceipts = false;
		ReceivedCashDelta = 0;
		ReceivedGoldDelta = 0;
	}
}
