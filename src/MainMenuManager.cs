using UnityEngine;

/// <summary>
/// Menu services for the scene it is in: the click sound and opening the store's coin offer.
/// </summary>
public class MainMenuManager : MonoBehaviour {

	public static MainMenuManager Instance;

	public AudioSource clickSound;
	public IAPScreenManager iapScreenManager;

	void Awake () {
		Instance = this;
	}

	public void playClickSound () {
		if (clickSound != null) {
			clickSound.Play ();
		}
	}

	/// <summary>
	/// Brings the store in and opens its coin offer, as the store's own coins button does.
	/// </summary>
	public void OnAdCoinsPressed () {
		iapScreenManager.gameObject.SetActive (true);
		iapScreenManager.IAPScreen.MoveToPostion (0, false, 0);
		iapScreenManager.gameObject.SendMessage ("onGetCoins");
	}
}
