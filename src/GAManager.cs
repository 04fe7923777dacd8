using UnityEngine;

/// <summary>
/// Analytics events. There is no analytics backend: each event is written to the log.
/// </summary>
public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent (string eventId) {
		Debug.Log ("GAManager: DesignEvent " + eventId);
	}

	public void LogBusinessEvent (int amount, string itemType, string itemId, string receipt, string signature) {
		Debug.Log ("GAManager: BusinessEvent amount: " + amount + ", itemType: " + itemType + ", itemId: " + itemId + ", receipt: " + receipt + ", signature: " + signature);
	}
}
