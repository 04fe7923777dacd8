/*
 * Drives the main menu's character shop with SendMessage, as its buttons would, and checks the
 * shop's panels, the outfit pieces active on each character and what PreferenceManager and
 * PlayerPrefs hold afterwards. The constructor resets the host and the shop's statics, and Open
 * sets the balances before MenuScene.Build, so the shop reads them when it starts. Press always
 * targets the shop's GameObject, and Only checks a whole array of outfit objects or price labels
 * against the expected active set. Item numbers sent to the shop are one-based, while the arrays
 * checked are zero-based, so cap 3 is caps[2].
 */
using UnityEngine;
using Xunit;

// The main menu's character shop (MenuScene) and the outfit it leaves on the player in a level.
public class ShopTests {

	/// <summary>
	/// Resource folder prefix that the sprite and texture names in the shop carry, as in
	/// playerCustomize/cap/icon/cap1.
	/// </summary>
	const string Art = "playerCustomize/";
	/// <summary>
	/// Set by Open, so each test calls Open before it uses Press, MenusOn or menu.
	/// </summary>
	MenuScene menu;
	PlayerCustomizationManager shop;

	public ShopTests () {
		Host.Reset ();	// also drops PlayerPrefs
		// Statics survive Host.Reset: character 0 is selected, and mainCamOff is cleared because
		// some tests set it and then check that the shop clears it.
		PlayerCustomizeSelectPlayer.playerNum = 0;
		PlayerCustomizationManager.mainCamOff = false;
	}

	// The menu with 500 gold and 30 gems, run past its Start and testScriptUI's half second.
	void Open () {
		// 500 gold pays for one 300-gold cap but not two, and 30 gems pay for one 20-gem cap.
		PreferenceManager.setPlayerCoins (500);
		PreferenceManager.setPlayerCash (30);
		menu = MenuScene.Build ();
		shop = menu.shop;
		Host.Run (1f);
	}

	void Press (string name, object value = null) {
		// value carries the item number or category name; buttons without an argument leave it
		// null.
		shop.gameObject.SendMessage (name, value);
	}

	// Items at the given indices are active == state, the others not.
	static void Only (bool state, GameObject[] items, params int[] at) {
		// Every slot is checked, so an extra active item fails as surely as a missing one; for
		// example Only (false, priceListUI, 0, 2) wants slots 0 and 2 hidden and all others shown,
		// and with no indices every item must be !state.
		for (int i = 0; i < items.Length; i++) {
			Assert.Equal (System.Array.IndexOf (at, i) >= 0 ? state : !state, items[i].activeSelf);
		}
	}

	void MenusOn (bool on) {
		// The confirm and out-of-cash popups hide both the option and the type menus; closing them
		// brings both back.
		Assert.Equal (on, shop.itemOption.activeSelf);
		Assert.Equal (on, shop.itemTypes.activeSelf);
	}

	static bool Logged (string text) {
		// Substring match, so the text may appear anywhere in any logged line.
		return Host.Log.Exists (line => line.Contains (text));
	}

	[Fact]
	public void CategoryListsPricesAndHidesOwnedOnes () {
		// Marks cap3 as owned before the shop starts, so its price label (slot 2) starts hidden.
		PlayerPrefs.SetInt ("cap3", 1);
		Open ();

		// Opening the shop grants the first item of each of these categories.
		foreach (string key in new[] { "cap1", "shirt1", "pant1", "shoes1" }) {
			Assert.Equal (1, PlayerPrefs.GetInt (key));
		}
		Assert.Equal ("cap", shop.heading.text);
		// Slot 0 (cap1, granted on open) and slot 2 (cap3, preset) hide their prices; every other
		// slot shows one.
		Only (false, shop.priceListUI, 0, 2);
		Assert.Equal ("300", shop.itemPriceTextUI[2].text);
		// Each slot shows its own currency: cap3 is priced in gold, cap4 in gems.
		Assert.Same (shop.coinsSprite, shop.itemPriceImage[2].sprite);
		Assert.Same (shop.gemSprite, shop.itemPriceImage[3].sprite);
		Assert.Equal (Art + "cap/icon/cap1", shop.images[0].sprite.name);

		Press ("ShowData", "glasses");
		Assert.Equal ("glasses", shop.heading.text);
		// Switching category redraws all the price labels; every glasses price is shown.
		Only (false, shop.priceListUI);
		Assert.Equal (Art + "glasses/icon/glasses1", shop.images[0].sprite.name);
	}

	[Fact]
	public void GetItemWearsAndSavesTheItem () {
		Open ();
		PlayerMetaData p = menu.players[0];

		// GetItem wears cap 3 without charging for it and saves it as the cap number.
		Press ("GetItem", 3);
		Only (true, p.caps, 2);
		Assert.Equal (3, p.playerCapSelected);
		Assert.Equal (3, PreferenceManager.GetPlayerCapNum ());
		Assert.True (Logged ("CCharacterCustomization:cap3::Clicked"));

		Press ("ShowData", "glasses");
		// GetItem uses the category from the last ShowData, so glasses 2 switches on glasses[1].
		Press ("GetItem", 2);
		Only (true, p.glasses, 1);
		Assert.Equal (2, PreferenceManager.GetPlayerGlasses ());

		// Shirt, pants and shoes change the material's texture instead of switching objects on and
		// off.
		foreach (string type in new[] { "shirt", "pant", "shoes" }) {
			Press ("ShowData", type);
			Press ("GetItem", 3);
		}
		Assert.Equal (Art + "shirt/texture/Shirt_tex3", p.shirt.mainTexture.name);
		Assert.Equal (Art + "pant/texture/Jeans_tex3", p.pant.mainTexture.name);
		Assert.Equal (Art + "shoes/texture/tex3", p.shoes.mainTexture.name);
	}

	[Fact]
	public void CancelUndoesThePreview () {
		Open ();
		PlayerMetaData p = menu.players[0];

		// ShowItemRef only previews: cap 4 is shown but not saved.
		Press ("ShowItemRef", 4);
		Only (true, p.caps, 3);
		Press ("OpenConfirmBuyPopUp", 4);
		// Closing the popup brings back the cap worn before the preview, here cap1 in slot 0.
		Press ("CLoseConfirmBuyPopUp");
		Only (true, p.caps, 0);
		Assert.False (shop.confirmBuy.activeSelf);
		MenusOn (true);

		// Previews in three categories, some repeated, are all undone by one close.
		Press ("ShowData", "shirt");
		Press ("ShowItemRef", 2);
		Press ("ShowItemRef", 2);
		Press ("ShowData", "shoes");
		Press ("ShowItemRef", 2);
		Press ("ShowItemRef", 3);
		Press ("ShowData", "pant");
		Press ("ShowItemRef", 2);
		Press ("ShowItemRef", 3);
		// The shoes preview is still on until the popup is closed.
		Assert.Equal (Art + "shoes/texture/tex3", p.shoes.mainTexture.name);
		Press ("CLoseConfirmBuyPopUp");
		Assert.Equal (MenuScene.ShirtTexture1, p.shirt.mainTexture.name);
		Assert.Equal (MenuScene.ShoesTexture1, p.shoes.mainTexture.name);
		Assert.Equal (MenuScene.PantTexture1, p.pant.mainTexture.name);

		// The second character has no previous cap yet.
		menu.selectPlayer.gameObject.SendMessage ("MoveRight");
		// Character 1 has no earlier cap to return to, so every cap stays off.
		Press ("CLoseConfirmBuyPopUp");
		Only (true, menu.players[1].caps);
	}

	[Fact]
	public void AskToBuyChecksTheBalanceOnly () {
		Open ();

		// Asking records the item in buyItemNum for BuyYesEvent and only compares the price with
		// the balance; no money moves yet.
		Press ("OpenConfirmBuyPopUp", 3);
		Assert.Equal (3, shop.buyItemNum);
		Assert.True (shop.confirmBuy.activeSelf);
		Assert.Equal ("Do you want to buy Cap with 300 gold", shop.confirmText.text);
		MenusOn (false);
		Assert.Equal (500, PreferenceManager.getPlayerCoins ());
		Press ("OpenConfirmBuyPopUp", 4);
		Assert.Equal ("Do you want to buy Cap with 20 gems", shop.confirmText.text);
		Assert.Equal (30, PreferenceManager.getPlayerCash ());

		Press ("CLoseConfirmBuyPopUp");
		// 100 gold is less than the 300 price, so the out-of-cash panel opens in place of the
		// confirm popup.
		PreferenceManager.setPlayerCoins (100);
		Press ("OpenConfirmBuyPopUp", 3);
		Assert.False (shop.confirmBuy.activeSelf);
		Assert.True (shop.outOfCash.activeSelf);
		Assert.Equal ("You are out of gold. Do you want to buy it?", shop.outOfCashText.text);
		Assert.True (Logged ("CharacterCustomization:NotEnoughGold:cap3"));
	}

	[Fact]
	public void YesChargesSavesAndWears () {
		Open ();

		Press ("OpenConfirmBuyPopUp", 3);
		// 500 - 300 leaves 200 gold; the slot's price and trial labels hide and the cap is worn
		// and saved.
		Press ("BuyYesEvent");
		Assert.Equal (200, PreferenceManager.getPlayerCoins ());
		Assert.Equal ("200", shop.playerCoinsText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("cap3"));
		Assert.False (shop.priceListUI[2].activeSelf);
		Assert.False (shop.trialUI[2].activeSelf);
		Only (true, menu.players[0].caps, 2);
		Assert.Equal (3, PreferenceManager.GetPlayerCapNum ());
		Assert.False (shop.confirmBuy.activeSelf);
		MenusOn (true);
		Assert.True (Logged ("CharacterCustomization:Bought:cap3"));

		// 30 - 20 leaves 10 gems, and gold stays at 200.
		Press ("OpenConfirmBuyPopUp", 4);
		Press ("BuyYesEvent");
		Assert.Equal (10, PreferenceManager.getPlayerCash ());
		Assert.Equal ("10", shop.playerGemsText.text);
		Assert.Equal (200, PreferenceManager.getPlayerCoins ());
	}

	[Fact]
	public void YesReadsTheBalanceAgain () {
		Open ();
		// Set so that the test can see the Yes path clear it.
		PlayerCustomizationManager.mainCamOff = true;

		Press ("OpenConfirmBuyPopUp", 3);
		// The balance drops between asking and Yes; Yes checks again, finds 100 < 300, charges
		// nothing and returns to the main menu.
		PreferenceManager.setPlayerCoins (100);
		Press ("BuyYesEvent");
		Assert.Equal (100, PreferenceManager.getPlayerCoins ());
		Assert.Equal (0, PlayerPrefs.GetInt ("cap3"));
		Assert.True (Logged ("CharacterCustomization:NotEnoughGold:cap3"));
		Assert.False (Logged ("Bought"));
		Assert.False (shop.gameObject.activeSelf);
		Assert.False (shop.playerCustomization.activeSelf);
		Assert.True (shop.playButton.activeSelf);
		Assert.False (PlayerCustomizationManager.mainCamOff);
	}

	[Fact]
	public void OutOfMoneyYesOpensTheCoinOfferNoReturns () {
		// The menu that opens the shop turns the menu camera, background and buttons off.
		PlayerCustomizationManager.mainCamOff = true;
		// Puts the menu in the state the shop is opened from, with its camera, background and
		// buttons off.
		Open ();
		foreach (GameObject go in new[] { shop.mainMenuBG, shop.playButton, shop.customizationButton }) {
			go.SetActive (false);
		}
		Assert.False (menu.camera.gameObject.activeSelf);
		PreferenceManager.setPlayerCoins (100);

		Press ("OpenConfirmBuyPopUp", 3);
		// NoInApp only closes the out-of-cash panel and shows the shop menus again.
		Press ("NoInApp");
		Assert.False (shop.outOfCash.activeSelf);
		MenusOn (true);

		Press ("OpenConfirmBuyPopUp", 3);
		// WantToDoInApp leaves the shop, brings the menu back and, after half a second, turns the
		// menu camera on with the store slid in and its coins panel open.
		Press ("WantToDoInApp");
		Assert.True (shop.mainMenuBG.activeSelf);
		Assert.False (shop.outOfCash.activeSelf);
		Assert.False (PlayerCustomizationManager.mainCamOff);
		Assert.False (shop.playerCustomization.activeSelf);
		Assert.False (shop.gameObject.activeSelf);
		Assert.True (shop.playButton.activeSelf);
		Assert.True (shop.customizationButton.activeSelf);
		Host.Run (0.5f);
		Assert.True (menu.camera.gameObject.activeSelf);
		Assert.Equal (Vector3.zero, menu.store.IAPScreen.transform.localPosition);
		Assert.Equal (Vector3.zero, menu.store.CoinsPanel.transform.localPosition);
		Assert.Equal (new Vector3 (-150, -800, 0), menu.store.CoinsButton.transform.localPosition);
	}

	[Fact]
	public void ArrowsSwitchTheCharacter () {
		Open ();
		PlayerMetaData[] p = menu.players;
		PlayerCustomizeSelectPlayer select = menu.selectPlayer;
		// Previews cap 4 on character 0 so the switch can be seen to undo it.
		Press ("ShowItemRef", 4);
		// Character 1's choices are set directly, without going through the shop.
		p[1].playerCapSelected = 2;
		p[1].playerGlassesSelected = 5;

		// Moving right undoes character 0's preview, swaps which arrow is shown and writes
		// character 1's cap number into the saved settings.
		select.gameObject.SendMessage ("MoveRight");
		Only (true, p[0].caps, 0);
		Assert.False (select.rightButton.activeSelf);
		Assert.True (select.leftButton.activeSelf);
		Assert.Equal (1, PlayerCustomizeSelectPlayer.playerNum);
		Assert.Equal (2, PreferenceManager.GetPlayerCapNum ());
		Press ("CheckPlayerHasGlasses");
		Assert.Equal (5, PreferenceManager.GetPlayerGlasses ());
		// Within two seconds the character row has moved to rightTarget.
		Host.Run (2f);
		Assert.Equal (select.rightTarget.transform.position, select.characterParent.transform.position);

		// Character 0 has selected nothing: the saved cap and glasses stay.
		select.gameObject.SendMessage ("MoveLeft");
		Assert.True (select.rightButton.activeSelf);
		Assert.False (select.leftButton.activeSelf);
		Assert.Equal (0, PlayerCustomizeSelectPlayer.playerNum);
		Assert.Equal (2, PreferenceManager.GetPlayerCapNum ());
		Press ("CheckPlayerHasGlasses");
		Assert.Equal (5, PreferenceManager.GetPlayerGlasses ());
		Host.Run (2f);
		Assert.Equal (select.leftTarget.transform.position, select.characterParent.transform.position);
	}

	[Fact]
	public void LevelDressesTheChosenCharacter () {
		// The level reads the selected character and the saved cap 3 and glasses 2; one step runs
		// its start-up.
		PlayerCustomizeSelectPlayer.playerNum = 1;
		PreferenceManager.SetPlayerCapNum (3);
		PreferenceManager.SetPlayerGlasses (2);
		LevelScene level = LevelScene.Build ();
		Host.Step ();
		Only (true, level.customization.playersType, 1);
		Only (true, level.caps, 2);
		Only (true, level.glasses, 1);

		// Nothing saved: the caps and glasses the scene holds stay.
		Host.Reset ();
		PlayerCustomizeSelectPlayer.playerNum = 0;
		level = LevelScene.Build ();
		// Switched on before start-up, so the check shows the level leaves them on.
		level.caps[4].SetActive (true);
		level.glasses[6].SetActive (true);
		Host.Step ();
		Only (true, level.customization.playersType, 0);
		Only (true, level.caps, 4);
		Only (true, level.glasses, 6);
	}
}
