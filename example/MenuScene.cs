/*
 * Builds the main-menu scene in code. Build runs BuildMenu, BuildShop and BuildStore in that
 * order, because the shop looks up the menu's children and the store points at MainMenu. Root
 * records every top-level object in creation order, each kept inactive while its components are
 * added and wired; Build then activates them in that order. The dress materials are static and
 * shared with LevelScene through the three properties, and DressAssets re-dresses them with item
 * 1's textures whenever the loaded shirt texture changes. Unload destroys the recorded roots,
 * InAppHandler's excepted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The main-menu scene as Unity loads it: the menu camera with MainCamTurnOff, the menu (MainMenu,
// its background, buttons and a cloud), the character shop with two characters and its popups,
// the store (InAppHandler, IAPScreenManager with its tweened panels, InAppScreenHandler) and
// MainMenuManager, which testScriptUI switches on. Each object is built inactive, its components
// added and wired as the inspector would, then activated; what the scene holds inactive stays so.
public class MenuScene {

	// Item 1's textures, at the paths the shop's code loads them from.
	public const string ShirtTexture1 = "playerCustomize/shirt/texture/Shirt_tex1";
	public const string PantTexture1 = "playerCustomize/pant/texture/Jeans_tex1";
	public const string ShoesTexture1 = "playerCustomize/shoes/texture/tex1";

	/// <summary>
	/// The number of shop item slots per category and of cap and glasses objects per character,
	/// both here and in LevelScene; Prices and Types hold this many entries.
	/// </summary>
	public const int Slots = 8;

	// Items 1 to 8 of every category: item 3 costs 300 gold ("c"), item 4 20 gems ("g").
	static readonly int[] Prices = { 100, 200, 300, 20, 400, 30, 500, 40 };
	static readonly string[] Types = { "c", "c", "c", "g", "c", "g", "c", "g" };

	static Material shirt, pant, shoes;
	/// <summary>
	/// The shirt texture DressAssets last applied, which it compares against to decide whether to
	/// dress again.
	/// </summary>
	static Texture dressedWith;

	// The shared art assets both scenes dress the player through: made once per process; each
	// launch (Host.Reset drops the loaded textures) finds them wearing item 1's textures.
	public static Material ShirtMaterial { get { DressAssets (); return shirt; } }
	public static Material PantMaterial { get { DressAssets (); return pant; } }
	public static Material ShoesMaterial { get { DressAssets (); return shoes; } }

	public Camera camera;
	public MainCamTurnOff camTurnOff;
	public MainMenu mainMenu;
	public ButtonAnimaton playButtonAnimation;
	public CloudParallex cloud;
	public PlayerCustomizationManager shop;
	public PlayerMetaData[] players;
	public PlayerCustomizeSelectPlayer selectPlayer;
	public InAppHandler inApp;
	public IAPScreenManager store;
	public InAppScreenHandler smallStore;
	public MainMenuManager menuManager;
	public testScriptUI testScript;

	/// <summary>
	/// Every root in creation order; Build activates from this list and Unload destroys from it.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject> ();

	public static MenuScene Build () {
		MenuScene scene = new MenuScene ();
		// BuildShop finds MainMenuBG, PlayButton and CustomizationButton under mainMenu, and
		// BuildStore gives the store mainMenu, so BuildMenu must come first.
		scene.BuildMenu ();
		scene.BuildShop ();
		scene.BuildStore ();
		// Held inactive: the small store until the game opens it, MainMenuManager until testScriptUI.
		foreach (GameObject root in scene.roots) {
			// Children follow their root, so the small store's panels and the menu manager's audio
			// also stay inactive.
			if (root != scene.smallStore.gameObject && root != scene.menuManager.gameObject) {
				root.SetActive (true);
			}
		}
		return scene;
	}

	// Loading the next scene destroys the menu's root objects; InAppHandler's stays, as its Start
	// keeps it with DontDestroyOnLoad.
	public void Unload () {
		foreach (GameObject root in roots) {
			if (root != inApp.gameObject) {
				// Each root's children are destroyed with it.
				Object.Destroy (root);
			}
		}
		// Unity defers Object.Destroy to the end of a frame, so a step follows for the destroys to
		// take effect.
		Host.Step ();
	}

	void BuildMenu () {
		GameObject cam = Root ("Main Camera");
		cam.tag = "MainCamera";
		// The menu camera sits at world (0, 1, -10), set before it wakes.
		cam.transform.position = new Vector3 (0, 1, -10);
		camera = cam.AddComponent<Camera> ();
		camTurnOff = Root ("MainCamTurnOff").AddComponent<MainCamTurnOff> ();
		camTurnOff.mainCam = cam;

		GameObject menu = Root ("MainMenu");
		mainMenu = menu.AddComponent<MainMenu> ();
		Make ("MainMenuBG", menu.transform);
		playButtonAnimation = Make ("PlayButton", menu.transform).AddComponent<ButtonAnimaton> ();
		playButtonAnimation.colors = new Color[] { Color.white, Color.yellow };
		playButtonAnimation.time = 1f;
		Make ("CustomizationButton", menu.transform);

		GameObject cloudObject = Root ("Cloud");
		cloudObject.transform.position = new Vector3 (0, 100, 0);
		cloud = cloudObject.AddComponent<CloudParallex> ();
		cloud.speed = 1f;

		// The marker other scripts look for to tell the menu scene is loaded.
		Root ("MainMenuSceneIsLoaded").AddComponent<MainMenuSceneIsLoaded> ();
	}

	void BuildShop () {
		GameObject managerObject = Root ("PlayerCustomizationManager");
		shop = managerObject.AddComponent<PlayerCustomizationManager> ();
		shop.click = Make ("Click", managerObject.transform).AddComponent<AudioSource> ();
		shop.counter = Make ("Counter", managerObject.transform).AddComponent<AudioSource> ();
		Transform menu = mainMenu.transform;
		// FindChild looks for a direct child by name, so these lookups depend on the names Make
		// gave in BuildMenu.
		shop.mainMenuBG = menu.FindChild ("MainMenuBG").gameObject;
		shop.playButton = menu.FindChild ("PlayButton").gameObject;
		shop.customizationButton = menu.FindChild ("CustomizationButton").gameObject;
		// Bare sprites, told apart only by their names.
		shop.coinsSprite = new Sprite { name = "coinsSprite" };
		shop.gemSprite = new Sprite { name = "gemSprite" };
		shop.shirt = ShirtMaterial;
		shop.pant = PantMaterial;
		shop.shoes = ShoesMaterial;
		// Read from the static fields after the property reads above have run DressAssets, so
		// these hold item 1's textures.
		shop.previousShirt = shirt.mainTexture;
		shop.previousShoes = shoes.mainTexture;
		// Each category gets its own List copy of the static arrays, so one list can change
		// without touching the others or Prices and Types.
		shop.capPrices = new List<int> (Prices);
		shop.glassesPrices = new List<int> (Prices);
		shop.shirtPrices = new List<int> (Prices);
		shop.pantPrices = new List<int> (Prices);
		shop.shoesPrices = new List<int> (Prices);
		shop.capInAppType = new List<string> (Types);
		shop.glassesInAppType = new List<string> (Types);
		shop.shirtInAppType = new List<string> (Types);
		shop.pantInAppType = new List<string> (Types);
		shop.shoesInAppType = new List<string> (Types);

		GameObject ui = Root ("PlayerCustomization");
		shop.playerCustomization = ui;
		shop.heading = MakeText ("Heading", ui.transform);
		shop.playerCoinsText = MakeText ("PlayerCoins", ui.transform);
		shop.playerGemsText = MakeText ("PlayerGems", ui.transform);
		shop.itemTypes = Make ("ItemTypes", ui.transform);
		shop.itemOption = Make ("ItemOption", ui.transform);
		// These arrays are indexed 0 to 7 for items 1 to 8 and are filled by the loop from the
		// same slot.
		shop.images = new Image[Slots];
		shop.itemPriceTextUI = new Text[Slots];
		shop.itemPriceImage = new Image[Slots];
		shop.priceListUI = new GameObject[Slots];
		shop.trialUI = new GameObject[Slots];
		for (int i = 0; i < Slots; i++) {
			// Item i + 1 carries the Image; its Price child carries the price text and icon, and
			// its Trial child sits beside Price.
			GameObject slot = Make ("Item" + (i + 1), shop.itemOption.transform);
			shop.images[i] = slot.AddComponent<Image> ();
			shop.priceListUI[i] = Make ("Price", slot.transform);
			shop.itemPriceTextUI[i] = MakeText ("PriceText", shop.priceListUI[i].transform);
			shop.itemPriceImage[i] = Make ("PriceIcon", shop.priceListUI[i].transform).AddComponent<Image> ();
			shop.trialUI[i] = Make ("Trial", slot.transform);
		}
		shop.confirmBuy = Make ("ConfirmBuy", ui.transform);
		shop.confirmText = MakeText ("ConfirmText", shop.confirmBuy.transform);
		// Made active under the inactive root, then switched off, so the popups stay hidden when
		// PlayerCustomization is activated.
		shop.confirmBuy.SetActive (false);
		shop.outOfCash = Make ("OutOfCash", ui.transform);
		shop.outOfCashText = MakeText ("OutOfCashText", shop.outOfCash.transform);
		shop.outOfCash.SetActive (false);

		GameObject characters = Make ("Characters", ui.transform);
		// Character1 sits at local x 0 and Character2 at x 3 under Characters.
		players = new PlayerMetaData[] { MakeCharacter ("Character1", characters.transform, 0), MakeCharacter ("Character2", characters.transform, 3) };
		shop.players = players;

		GameObject select = Make ("SelectPlayer", ui.transform);
		selectPlayer = select.AddComponent<PlayerCustomizeSelectPlayer> ();
		selectPlayer.playerCustomizationManager = shop;
		selectPlayer.characterParent = characters;
		selectPlayer.leftTarget = Make ("LeftTarget", ui.transform);
		selectPlayer.rightTarget = Make ("RightTarget", ui.transform);
		// RightTarget's x of -3 is the opposite of Character2's offset: Characters moved there
		// would put Character2 at x 0, where Character1 sits at the start. LeftTarget stays at 0.
		selectPlayer.rightTarget.transform.localPosition = new Vector3 (-3, 0, 0);
		selectPlayer.rightButton = Make ("RightButton", select.transform);
		selectPlayer.leftButton = Make ("LeftButton", select.transform);
		// At the first character the left button is hidden and the right one shown.
		selectPlayer.leftButton.SetActive (false);
	}

	// A character wearing cap 1, no glasses and item 1's clothes.
	static PlayerMetaData MakeCharacter (string name, Transform parent, float x) {
		GameObject body = Make (name, parent);
		body.transform.localPosition = new Vector3 (x, 0, 0);
		PlayerMetaData player = body.AddComponent<PlayerMetaData> ();
		player.shirt = ShirtMaterial;
		player.pant = PantMaterial;
		player.shoes = ShoesMaterial;
		// Read from the static fields after the property reads above have dressed them, so they
		// record item 1's textures.
		player.previousShirt = shirt.mainTexture;
		player.previousPant = pant.mainTexture;
		player.previousShoes = shoes.mainTexture;
		// Each character gets its own arrays, unlike in LevelScene, where both characters share
		// one set.
		player.caps = new GameObject[Slots];
		player.glasses = new GameObject[Slots];
		for (int i = 0; i < Slots; i++) {
			player.caps[i] = Make ("Cap" + (i + 1), body.transform);
			// Only Cap1 is active, and all glasses start off.
			player.caps[i].SetActive (i == 0);
			player.glasses[i] = Make ("Glasses" + (i + 1), body.transform);
			player.glasses[i].SetActive (false);
		}
		return player;
	}

	void BuildStore () {
		// This root is the one Unload keeps.
		inApp = Root ("InAppHandler").AddComponent<InAppHandler> ();

		// The full store waits off screen (IAPScreen at its hidden position) for the menu to show it.
		GameObject storeObject = Root ("IAPScreenManager");
		store = storeObject.AddComponent<IAPScreenManager> ();
		store.MenuScript = mainMenu;
		// The Tweener arguments are shown, hidden and start index. IAPScreen starts hidden, 1200
		// units up. The two buttons start shown at y -200, and their hidden pose is 600 lower at
		// -800. The panels start hidden, CoinsPanel 1000 to the right and CashPanel 1000 to the
		// left.
		store.IAPScreen = Tweener ("IAPScreen", storeObject.transform, new Vector3 (0, 0, 0), new Vector3 (0, 1200, 0), 1);
		Transform screen = store.IAPScreen.transform;
		store.CoinsButton = Tweener ("CoinsButton", screen, new Vector3 (-150, -200, 0), new Vector3 (-150, -800, 0), 0);
		store.CashButton = Tweener ("CashButton", screen, new Vector3 (150, -200, 0), new Vector3 (150, -800, 0), 0);
		store.CoinsPanel = Tweener ("CoinsPanel", screen, new Vector3 (0, 0, 0), new Vector3 (1000, 0, 0), 1);
		store.CashPanel = Tweener ("CashPanel", screen, new Vector3 (0, 0, 0), new Vector3 (-1000, 0, 0), 1);
		store.backBtn = Make ("BackButton", screen);
		// The back button's collider exists but is disabled.
		Make ("Collider", store.backBtn.transform).AddComponent<BoxCollider> ().enabled = false;
		store.coinText = MakeText ("CoinText", screen);
		store.gemText = MakeText ("GemText", screen);
		string[] coinsIds = { InAppHandler.InAppID_Coins1, InAppHandler.InAppID_Coins2, InAppHandler.InAppID_Coins3, InAppHandler.InAppID_Coins4,
			InAppHandler.InAppID_Coins5, InAppHandler.InAppID_Coins6, InAppHandler.InAppID_Coins7 };
		string[] cashIds = { InAppHandler.InAppID_Cash1, InAppHandler.InAppID_Cash2, InAppHandler.InAppID_Cash3, InAppHandler.InAppID_Cash4,
			InAppHandler.InAppID_Cash5, InAppHandler.InAppID_Cash6, InAppHandler.InAppID_Cash7 };
		// Fourteen entries, the seven coin products and then the seven cash products, each with a
		// TextMesh on its panel named "Price " plus the product id.
		List<IAPScreenManager.InappProduct> prices = new List<IAPScreenManager.InappProduct> ();
		foreach (string id in coinsIds) {
			prices.Add (PriceEntry (id, store.CoinsPanel.transform));
		}
		foreach (string id in cashIds) {
			prices.Add (PriceEntry (id, store.CashPanel.transform));
		}
		store.inAppPrices = prices.ToArray ();

		// The small store, held inactive, rests at its closed height.
		GameObject small = Root ("InAppScreenHandler");
		small.transform.localPosition = new Vector3 (0, 500, 0);
		smallStore = small.AddComponent<InAppScreenHandler> ();
		smallStore.CoinsPanel = Make ("CoinsPanel", small.transform);
		smallStore.CashPanel = Make ("CashPanel", small.transform);
		smallStore.coinCurrency = Make ("CoinCurrency", small.transform).AddComponent<TextMesh> ();
		smallStore.cashCurrency = Make ("CashCurrency", small.transform).AddComponent<TextMesh> ();

		GameObject managerObject = Root ("MainMenuManager");
		menuManager = managerObject.AddComponent<MainMenuManager> ();
		menuManager.clickSound = managerObject.AddComponent<AudioSource> ();
		menuManager.iapScreenManager = store;
		testScript = Root ("testScriptUI").AddComponent<testScriptUI> ();
		// testScriptUI gets the manager's GameObject, which Build leaves inactive, rather than the
		// component.
		testScript.MainmenuManager = managerObject;
	}

	static IAPScreenManager.InappProduct PriceEntry (string productId, Transform panel) {
		IAPScreenManager.InappProduct entry = new IAPScreenManager.InappProduct ();
		entry.productId = productId;
		entry.priceText = Make ("Price " + productId, panel);
		entry.priceText.AddComponent<TextMesh> ();
		return entry;
	}

	// A tweener posed at positions[at]: 0 shown, 1 hidden.
	static AnimateTweenUsingPositionArray Tweener (string name, Transform parent, Vector3 shown, Vector3 hidden, int at) {
		GameObject go = Make (name, parent);
		// Any value of at other than 0 starts at hidden; IAPScreen, for example, passes 1 and
		// starts at (0, 1200, 0).
		go.transform.localPosition = at == 0 ? shown : hidden;
		AnimateTweenUsingPositionArray tween = go.AddComponent<AnimateTweenUsingPositionArray> ();
		tween.positions = new Vector3[] { shown, hidden };
		return tween;
	}

	// A root object, built inactive and activated by Build.
	GameObject Root (string name) {
		GameObject go = new GameObject (name);
		// Inactive, so the components added next do not wake until Build switches the root on.
		go.SetActive (false);
		roots.Add (go);
		return go;
	}

	static GameObject Make (string name, Transform parent) {
		GameObject go = new GameObject (name);
		// No SetActive here: the object stays active itself and shows once its root does; false
		// keeps the default local pose.
		go.transform.SetParent (parent, false);
		return go;
	}

	static Text MakeText (string name, Transform parent) {
		return Make (name, parent).AddComponent<Text> ();
	}

	static void DressAssets () {
		// Loaded on every call, so after Host.Reset a new texture object comes back and fails the
		// check below.
		Texture shirt1 = Resources.Load<Texture> (ShirtTexture1);
		// Compares with the texture last applied, not with the material's current one, so a
		// texture the shop puts on the shirt material lasts through later property reads in the
		// same launch.
		if (shirt != null && dressedWith == shirt1) {
			return;
		}
		// The materials are made only once; later dressings only replace their textures.
		if (shirt == null) {
			shirt = new Material { name = "Shirt" };
			pant = new Material { name = "Pant" };
			shoes = new Material { name = "Shoes" };
		}
		shirt.mainTexture = shirt1;
		pant.mainTexture = Resources.Load<Texture> (PantTexture1);
		shoes.mainTexture = Resources.Load<Texture> (ShoesTexture1);
		dressedWith = shirt1;
	}
}
