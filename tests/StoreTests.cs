/*
 * Exercises the menu scene's small store, full store and InAppHandler by sending UI and billing
 * messages, then reading the host log, the PreferenceManager balances and the tween positions. The
 * constructor resets the statics the store reads and writes, sets 1200 gold, 45 gems and level 7,
 * then builds the scene and runs half a second so its start-up work finishes. Purchases are
 * steered through the GoogleIAB and GameServer test hooks: Pay lets a purchase go through and
 * decides whether the receipt check accepts it, and ListProductForTest stocks what the next
 * inventory query returns.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

// The store of the main-menu scene: the small store, the full store and the billing handler.
// InAppHandler's statics outlive Host.Reset: queries go by RestorePurchases, events are checked
// by what they log.
public class StoreTests {

	/// <summary>
	/// Offer4's product id; buying it adds 80 gems (45 to 125).
	/// </summary>
	const string Gem1 = InAppHandler.InAppID_Coins4;
	readonly MenuScene m;

	public StoreTests () {
		Host.Reset ();
		// These statics are kept across tests, so each is cleared before the scene is built.
		Constants.IAPEventFlowString = "";
		Constants.InApp_PriceList.Clear ();
		Constants.CashSelected = false;
		Constants.episode3 = false;
		Constants.isInappPurchased = false;
		InAppHandler.areAdsDisabled = false;
		PreferenceManager.setPlayerCoins (1200);
		PreferenceManager.setPlayerCash (45);
		// Level 7 shows up in the small store's analytics labels, as in Level7:Store:Coins25.
		PlayerPrefs.SetInt ("LevelNumber", 7);
		m = MenuScene.Build ();
		Host.Run (0.5f);
	}

	IAPScreenManager S { get { return m.store; } }
	static int Coins { get { return PreferenceManager.getPlayerCoins (); } }
	static int Cash { get { return PreferenceManager.getPlayerCash (); } }
	/// <summary>
	/// Has needs an exact log line; Starts needs only a matching prefix.
	/// </summary>
	static bool Has (string line) { return Host.Log.Contains (line); }
	static bool Ga (string e) { return Has ("GAManager: DesignEvent " + e); }
	static bool Starts (string s) { return Host.Log.Any (l => l.StartsWith (s)); }
	/// <summary>
	/// Compares the transform with one entry of its tween's position table; the tests check entries
	/// 0 and 1.
	/// </summary>
	static bool At (AnimateTweenUsingPositionArray t, int i) { return t.transform.localPosition == t.positions [i]; }
	/// <summary>
	/// The payment always goes through; accept decides whether the receipt check passes.
	/// </summary>
	static void Pay (bool accept) { GoogleIAB.PayForTest (true); GameServer.AcceptReceiptsForTest (accept); }
	/// <summary>
	/// Activating the small store runs its enable handler; the step runs its start-up.
	/// </summary>
	void Open () { m.smallStore.gameObject.SetActive (true); Host.Step (); }
	/// <summary>
	/// 0.1 s lets the purchase flow and the label updates finish.
	/// </summary>
	void Press (GameObject go, string msg) { go.SendMessage (msg); Host.Run (0.1f); }

	void One (string msg, object value, string line) {
		// Asserts that the message adds exactly one log line, and which one.
		int n = Host.Log.Count;
		m.inApp.gameObject.SendMessage (msg, value);
		Assert.Equal (new[] { line }, Host.Log.Skip (n));
	}

	[Fact]
	public void SmallStoreShowsBalancesAndPanel () {
		// The flag is read when the small store is enabled and picks the gem or the gold panel.
		Constants.CashSelected = true;
		Open ();
		// The small store logs the flag's value when it opens.
		Assert.Contains ("True", Host.Log);
		Assert.True (m.smallStore.CashPanel.activeSelf);
		Assert.False (m.smallStore.CoinsPanel.activeSelf);
		Assert.Equal ("1200", m.smallStore.coinCurrency.text);
		Assert.Equal ("45", m.smallStore.cashCurrency.text);
		Host.Run (1f);
		// Within one second the small store slides in to y = 20.
		Assert.Equal (20f, m.smallStore.transform.localPosition.y, 3);

		// Disabling and enabling it again reads the flag again, now showing the gold panel.
		m.smallStore.gameObject.SetActive (false);
		Constants.CashSelected = false;
		m.smallStore.gameObject.SetActive (true);
		Assert.True (m.smallStore.CoinsPanel.activeSelf);
		Assert.False (m.smallStore.CashPanel.activeSelf);
	}

	[Fact]
	public void CloseHidesSmallStoreAndDropsItsHandlers () {
		Open ();
		Host.Run (1f);
		// Closing deactivates the small store and drops its handlers, so the later purchase and
		// inventory answers log nothing from it, and it slides back to y = 500.
		m.smallStore.gameObject.SendMessage ("OnClosePressed");
		Assert.False (m.smallStore.gameObject.activeSelf);
		m.inApp.gameObject.SendMessage ("purchaseSuccessfulEvent_iOS", InAppHandler.InAppID_Cash1);
		InAppHandler.RestorePurchases ();
		Host.Run (1f);
		Assert.False (Starts ("Coins bought") || Starts ("Ad Status"));
		Assert.Equal (500f, m.smallStore.transform.localPosition.y, 3);
	}

	[Fact]
	public void OfferButtonsOpenPanelsAndLogTheFlow () {
		GameObject s = S.gameObject;
		// onGetCoins adds ":AddGold" to the flow string and sends the whole string as a design
		// event; 0.3 s later the coins panel is at entry 0 and both buttons at entry 1.
		s.SendMessage ("onGetCoins");
		Assert.Equal (":AddGold", Constants.IAPEventFlowString);
		Assert.True (Ga (":AddGold"));
		Host.Run (0.3f);
		Assert.True (At (S.CoinsPanel, 0) && At (S.CoinsButton, 1) && At (S.CashButton, 1));
		s.SendMessage ("onGetCash");
		Assert.Equal (":AddGold:AddCash", Constants.IAPEventFlowString);
		Assert.True (Ga (":AddGold:AddCash"));
		int n = Host.Log.Count;
		// With a panel already open a second onGetCoins does nothing: the flow string does not
		// grow and nothing is logged.
		s.SendMessage ("onGetCoins");
		Assert.Equal (":AddGold:AddCash", Constants.IAPEventFlowString);
		Assert.Equal (n, Host.Log.Count);

		Constants.IAPEventFlowString = "";
		// The NoGa variants open the same panels without touching the flow string or the log;
		// onBACK and half a second close the open panel first.
		foreach (var (msg, panel) in new[] { ("onGetCoinsNoGa", S.CoinsPanel), ("onGetCashNoGa", S.CashPanel) }) {
			S.onBACK ();
			Host.Run (0.5f);
			n = Host.Log.Count;
			s.SendMessage (msg);
			Host.Run (0.3f);
			Assert.True (At (panel, 0) && At (S.CoinsButton, 1) && At (S.CashButton, 1));
			Assert.Equal (n, Host.Log.Count);
		}
		Assert.Equal ("", Constants.IAPEventFlowString);
	}

	[Fact]
	public void BackClosesThePanelThenTheStore () {
		MainMenu menu = S.MenuScript;
		// Opens the store with the coins panel showing.
		m.menuManager.OnAdCoinsPressed ();
		Host.Run (0.5f);
		// onBACK returns true when it closed a panel: panels slide out, the main-menu ad shows,
		// and input stays blocked for 0.5 s (still blocked at 0.45 s).
		Assert.True (S.onBACK ());
		Assert.True (Has ("NORRELIATapdaqHandler: showing the main menu ad"));
		Assert.True (menu.ignoreInput && At (S.CoinsPanel, 1) && At (S.CashPanel, 1));
		Host.Run (0.45f);
		Assert.True (menu.ignoreInput);
		Host.Run (0.05f);
		Assert.True (!menu.ignoreInput && At (S.CoinsButton, 0) && At (S.CashButton, 0));
		// With no panel open onBACK returns false and slides the whole store out, blocking input
		// for 2 s.
		Assert.False (S.onBACK ());
		Assert.True (menu.ignoreInput && At (S.IAPScreen, 1));
		Host.Run (1.95f);
		Assert.True (menu.ignoreInput);
		Host.Run (0.05f);
		Assert.False (menu.ignoreInput);

		m.menuManager.OnAdCoinsPressed ();
		Host.Run (0.5f);
		Host.Log.Clear ();
		// onBackDummy makes the same moves without blocking input; with a panel open it closes the
		// menu ad, and with none it shows the main-menu ad.
		S.onBackDummy ();
		Assert.True (At (S.CoinsPanel, 1) && At (S.CashPanel, 1) && !menu.ignoreInput);
		Assert.True (Has ("NORRELIATapdaqHandler: closing the menu ad"));
		Host.Run (0.5f);
		Assert.True (At (S.CoinsButton, 0) && At (S.IAPScreen, 0));
		Host.Log.Clear ();
		S.onBackDummy ();
		Assert.True (At (S.IAPScreen, 1) && !menu.ignoreInput);
		Assert.True (Has ("NORRELIATapdaqHandler: showing the main menu ad"));
		Assert.False (Has ("NORRELIATapdaqHandler: closing the menu ad"));

		// Turns the back button's collider on again.
		S.gameObject.SendMessage ("EnableBackBtn");
		Assert.True (S.backBtn.GetComponentInChildren<BoxCollider> ().enabled);
	}

	[Fact]
	public void QueriesWriteLocalPrices () {
		// A second initialize only logs that billing is already set up.
		InAppHandler.initialize ();
		Assert.True (Has ("InAppHandler: InApp Already initialized."));
		// An empty inventory answers with 0 purchases and 0 skus.
		InAppHandler.RestorePurchases ();
		Host.Step ();
		Assert.True (Has ("InAppHandler: queryInventorySucceededEvent. total purchases: 0, total skus: 0"));

		// The next query stores the listed price in InApp_PriceList under its product id.
		GoogleIAB.ListProductForTest (Gem1, "$0.99");
		InAppHandler.RestorePurchases ();
		Host.Step ();
		Assert.Equal ("$0.99", Constants.InApp_PriceList [Gem1]);
		// The price labels are only refreshed after 0.2 s: at 0.15 s they are still empty.
		Host.Run (0.15f);
		Assert.All (S.inAppPrices, p => Assert.Equal ("", Text (p)));
		Host.Run (0.05f);
		Assert.All (S.inAppPrices, p => Assert.Equal (p.productId == Gem1 ? "$0.99" : "", Text (p)));

		// Billing's answer queries all 14 ids; the later price overwrites the earlier one.
		foreach (var p in S.inAppPrices) {
			// Each other id is priced with its own id text, so each label can be told apart from
			// the others.
			GoogleIAB.ListProductForTest (p.productId, p.productId == Gem1 ? "$1.49" : p.productId);
		}
		// The billing-supported notice starts the inventory query.
		m.inApp.gameObject.SendMessage ("billingSupportedEvent");
		Host.Run (0.3f);
		Assert.True (Has ("InAppHandler: queryInventorySucceededEvent. total purchases: 0, total skus: 14"));
		Assert.All (S.inAppPrices, p => Assert.Equal (p.productId == Gem1 ? "$1.49" : p.productId, Text (p)));
	}

	/// <summary>
	/// A product's price is shown by the TextMesh on its priceText object.
	/// </summary>
	static string Text (IAPScreenManager.InappProduct p) { return p.priceText.GetComponent<TextMesh> ().text; }

	[Fact]
	public void InventoryAnswersTellTheOpenStoreAdsStayOn () {
		Open ();
		// While the small store is open, every inventory answer, failed or not, tells it "Ad
		// Status = False".
		InAppHandler.RestorePurchases ();
		Host.Step ();
		Assert.True (Has ("Ad Status = False"));
		Host.Log.Clear ();
		m.inApp.gameObject.SendMessage ("queryInventoryFailedEvent", "offline");
		Assert.True (Has ("InAppHandler: queryInventoryFailedEvent: offline") && Has ("Ad Status = False"));
		Assert.False (PreferenceManager.AdsRemoved);
		// Only the small store's AdStatus handler sets AdsRemoved.
		m.smallStore.gameObject.SendMessage ("AdStatus", true);
		Assert.True (PreferenceManager.AdsRemoved);
	}

	[Fact]
	public void OffersBuyGemsAndGoldOnlyWhenPaidAndAccepted () {
		GameObject s = S.gameObject;
		// Opens the coins panel so the offer's analytics label starts with ":AddGold".
		s.SendMessage ("onGetCoins");
		// Without Pay the purchase fails: the click and Fail events are logged and both balances
		// stay put.
		Press (s, "Offer4Selected");
		Assert.True (Ga (":AddGold:BuyGold80") && Ga (":AddGold:BuyGold80:Fail"));
		Assert.True (Coins == 1200 && Cash == 45);

		// Paid and accepted: 45 + 80 = 125 gems, the gem label is refreshed, the product is
		// consumed and one success event and one business event are logged.
		Pay (true);
		Press (s, "Offer4Selected");
		Assert.True (Coins == 1200 && Cash == 125);
		Assert.Equal ("125", S.gemText.text);
		Assert.Single (Host.Log, l => l == "GAManager: DesignEvent :AddGold:BuyGold80:Success");
		Assert.True (Starts ("InAppHandler: consumePurchaseSucceededEvent: <GooglePurchase> productId: " + Gem1));
		Assert.True (Starts ("GAManager: BusinessEvent amount: 100, itemType: gems,, itemId: " + Gem1));

		// A refused receipt is logged as failed verification and grants nothing.
		GameServer.AcceptReceiptsForTest (false);
		Press (s, "Offer4Selected");
		Assert.True (Has ("InAppHandler: Verification Failed: receipt refused"));
		Assert.True (Coins == 1200 && Cash == 125);

		GameServer.AcceptReceiptsForTest (true);
		// Each row is an offer and the gems and gold it adds; 6b and 12b add neither, and offer 7
		// adds 500 gold only.
		foreach (var (offer, cash, coins) in new[] { ("5", 300, 0), ("6", 650, 0), ("6a", 900, 0), ("7", 0, 500), ("8", 0, 2000),
			("9", 0, 4200), ("10", 0, 41250), ("11", 0, 62500), ("12", 0, 130000), ("12a", 0, 225000), ("6b", 0, 0), ("12b", 0, 0) }) {
			int cash0 = Cash, coins0 = Coins;
			Press (s, "Offer" + offer + "Selected");
			Assert.True (Cash == cash0 + cash && Coins == coins0 + coins, offer);
		}
	}

	[Fact]
	public void SmallStoreOffersBuyGold () {
		Open ();
		Pay (true);
		// Small store offers give gold: Offer1 adds 500 (1200 to 1700), and the label carries the
		// level and the screen.
		Press (m.smallStore.gameObject, "Offer1Selected");
		Assert.True (Ga ("Level7:Store:Coins25"));
		Assert.True (Coins == 1700 && Cash == 45);
		Assert.Equal ("1700", m.smallStore.coinCurrency.text);
		Assert.True (Has ("Coins bought500"));
		// Each row is an offer, its analytics label and the gold it adds.
		foreach (var (offer, label, coins) in new[] { (2, "Coins75", 2000), (3, "Coins150", 4200), (4, "Coins275", 41250), (5, "Cash50000", 62500) }) {
			int coins0 = Coins;
			Press (m.smallStore.gameObject, "Offer" + offer + "Selected");
			Assert.True (Ga ("Level7:Store:" + label) && Coins == coins0 + coins, label);
		}
	}

	[Fact]
	public void EnergyOfferRefillsEnergy () {
		Open ();
		// Energy starts at 1; the full store's Offer1 refills it to 5 after two frames and leaves
		// gold and gems unchanged.
		PlayerPrefs.SetInt (EnergyManager.KEY_ENERGY, 1);
		Pay (true);
		S.gameObject.SendMessage ("Offer1Selected");
		Host.Step ();
		Host.Step ();
		Assert.Equal (5, PlayerPrefs.GetInt (EnergyManager.KEY_ENERGY));
		Assert.True (Has ("Coins bought15") && Coins == 1200 && Cash == 45);
		// isInappPurchased is set one second after the purchase (still false at 0.95 s).
		Host.Run (0.95f);
		Assert.False (Constants.isInappPurchased);
		Host.Run (0.05f);
		Assert.True (Constants.isInappPurchased);
		Assert.True (Starts ("InAppHandler: consumePurchaseSucceededEvent: <GooglePurchase> productId: " + InAppHandler.InAppID_Coins1));
	}

	[Fact]
	public void EpisodeOfferUnlocksOnceAndOwnedEpisodeIsReverified () {
		GameObject s = S.gameObject;
		Pay (true);
		// Episode offers are not consumed; Offer2 stores Episode2 = 1 and logs its events under
		// Episode3.
		Press (s, "Offer2Selected");
		Assert.True (Ga ("Episode:Episode3:Clicked") && Ga ("Episode:Episode3:Success"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Episode2"));
		Assert.False (Starts ("InAppHandler: consumePurchase"));
		Press (s, "Offer3Selected");
		Assert.True (Ga ("Episode:Episode4:Clicked") && PlayerPrefs.GetInt ("Episode3") == 1);

		// Buying an owned episode again logs that it is already owned and queries the inventory;
		// the accepted receipt sets episode3 and no Fail is logged.
		Press (s, "Offer2Selected");
		Assert.True (Has ("InAppHandler: Item Already Owned, now querying"));
		Assert.False (Ga ("Episode:Episode3:Fail"));
		Assert.True (Constants.episode3);

		// A query whose receipt is refused leaves episode3 false.
		Constants.episode3 = false;
		GameServer.AcceptReceiptsForTest (false);
		InAppHandler.RestorePurchases ();
		Host.Run (0.1f);
		Assert.False (Constants.episode3);
	}

	[Fact]
	public void RemoveAdsOnlyLogs () {
		int n = Host.Log.Count;
		// Ad removal logs exactly these two lines and nothing more.
		Press (S.gameObject, "removeAdsSelected");
		Assert.Equal (new[] { "InAppHandler: Purchasing ad removal", "GAManager: DesignEvent Level7:Store:RemoveAds" }, Host.Log.Skip (n));
	}

	[Fact]
	public void BillingNoticesLogOneLineEach () {
		// The purchase's text form is copied into the log lines below.
		GooglePurchase p = new GooglePurchase ("x", "{}", "sig");
		One ("AdStatus", true, "Ad Status = True");
		One ("billingNotSupportedEvent", "no", "InAppHandler: billingNotSupportedEvent: no");
		One ("purchaseSucceededEvent", p, "InAppHandler: purchaseSucceededEvent: " + p);
		One ("consumePurchaseSucceededEvent", p, "InAppHandler: consumePurchaseSucceededEvent: " + p);
		One ("consumePurchaseFailedEvent", "e", "InAppHandler: consumePurchaseFailedEvent: e");
		One ("onSdkAvailableEvent", true, "InAppHandler: onSdkAvailableEvent. isTestMode: True");
		One ("onGetUserIdResponseEvent", "u1", "InAppHandler: onGetUserIdResponseEvent: u1");
		One ("itemDataRequestFailedEvent", null, "InAppHandler: itemDataRequestFailedEvent");
		One ("purchaseUpdatesRequestFailedEvent", null, "InAppHandler: purchaseUpdatesRequestFailedEvent");
		One ("purchaseFailureEvent_iOS", "x", "IOS: ******Store purchase fail");
		int n = Host.Log.Count;
		InAppHandler.consumeAndroidTestPurchase ();
		Assert.Equal (new[] { "InAppHandler: consumeAndroidTestPurchase code" }, Host.Log.Skip (n));

		Open ();
		// The iOS success event for Cash3 logs "Coins bought4200" but leaves both balances at 1200
		// and 45.
		m.inApp.gameObject.SendMessage ("purchaseSuccessfulEvent_iOS", InAppHandler.InAppID_Cash3);
		Assert.True (Has ("Coins bought4200") && Coins == 1200 && Cash == 45);

		// A destroyed store no longer updates its labels.
		Object.Destroy (S.gameObject);
		// The step lets the destroy take effect before the next event.
		Host.Step ();
		S.gemText.text = "";
		m.inApp.gameObject.SendMessage ("purchaseSuccessfulEvent_iOS", InAppHandler.InAppID_Cash3);
		Assert.Equal ("", S.gemText.text);
	}
}
