using System;
using UnityEngine;

/// <summary>
/// The game's client for its server. Each request runs as a coroutine on the host behaviour and
/// calls back when the server answers.
/// </summary>
public static class ServerCallHandler {

	/// <summary>
	/// Sends a store receipt for checking; the callback gets the status, the server's message and
	/// the verified product id (may be null).
	/// </summary>
	public static void VerifyInappPurchase (MonoBehaviour host, string purchaseData, string signature, Action<ServerConstants.ResponceStatusCodes, string, string> callback) {
		host.StartCoroutine (GameServer.VerifyReceipt (purchaseData, signature, (GameServer.Answer answer) => {
			if (callback != null) {
				callback ((ServerConstants.ResponceStatusCodes)answer.status, answer.message, answer.productId);
			}
		}));
	}

	/// <summary>
	/// Sends the cash and gold spent on upgrades; the callback gets the status and the message.
	/// </summary>
	public static void UpgradeItems (MonoBehaviour host, int cashDelta, int goldDelta, Action<ServerConstants.ResponceStatusCodes, string> callback) {
		host.StartCoroutine (GameServer.UpgradeItems (cashDelta, goldDelta, (GameServer.Answer answer) => {
			if (callback != null) {
				callback ((ServerConstants.ResponceStatusCodes)answer.status, answer.message);
			}
		}));
	}

	public static void PrintMessageInLog (string message) {
		Debug.Log (message);
	}
}
