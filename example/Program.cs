using UnityEngine;

// The start: does the host's part as Unity would (loads the scenes, runs frames, feeds touches)
// and prints the log.
static class Program {

	static void Main () {
		ShopExample ();

		LevelExample ();
	}

	// The main menu: one shop item bought with coins.
	static void ShopExample () {
		PreferenceManager.setPlayerCoins (500);
		PreferenceManager.setPlayerCash (30);
		MenuScene menu = MenuScene.Build ();
		Host.Run (1f);

		// The shop's buttons: the caps category, cap 3 (300 gold), then Yes on the confirm popup.
		PlayerCustomizationManager shop = menu.shop;
		shop.ShowData ("cap");
		Debug.Log ("Shop: gold " + PreferenceManager.getPlayerCoins () + ", gems " + PreferenceManager.getPlayerCash () + " before buying cap 3");
		shop.OpenConfirmBuyPopUp (3);
		Host.Run (0.5f);
		shop.BuyYesEvent ();
		Debug.Log ("Shop: gold " + PreferenceManager.getPlayerCoins () + ", gems " + PreferenceManager.getPlayerCash () + " after buying cap 3 (wearing cap " + PreferenceManager.GetPlayerCapNum () + ")");
		Host.Run (0.5f);

		menu.Unload ();
	}

	// A level: the begin button after 5 s, the begin press, the joystick held at a diagonal.
	static void LevelExample () {
		LevelScene level = LevelScene.Build (7);
		Debug.Log ("Level " + Constants.Selected_Level + " loaded");

		Host.Run (4.9f);
		Debug.Log ("4.9 s: begin button shown " + level.beginButton.activeSelf);
		Host.Run (0.1f);
		Debug.Log ("5 s: begin button shown " + level.beginButton.activeSelf);

		level.begin.gameObject.SendMessage ("onMissionContinuePressed");
		Debug.Log ("Begin pressed: HUD shown " + level.hudItems.activeInHierarchy);

		// The touch screen holds the movement joystick at a diagonal.
		CnControls.CnInputManager.SetAxis ("Horizontal", 0.8f);
		CnControls.CnInputManager.SetAxis ("Vertical", 0.8f);
		Host.Run (0.5f);
		Debug.Log ("Joystick (0.8, 0.8): heading " + level.player.transform.eulerAngles.y.ToString ("0.0")
			+ ", Translate " + level.playerAnim.GetFloat ("Translate").ToString ("0.0"));
	}
}
