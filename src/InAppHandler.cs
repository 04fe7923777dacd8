/*
 * Runs Google Play in-app billing through the Prime31 GoogleIAB plugin and credits the player once
 * the game server confirms a purchase. The static initialize starts billing only once. The
 * instance listens to GoogleIABManager events between OnEnable and OnDisable. When billing is
 * supported, it queries all fourteen product ids, stores their prices in Constants.InApp_PriceList
 * and re-verifies owned episode products. Purchases begin in the static Purchase_* methods, go to
 * the server through verifyReceiptForAndroid, and are credited in updateDataOnInAppSuccess.
 * InAppCompleted and InAppCanceled listeners are replaced after each outcome, so callers must
 * attach them again before every purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;


public class InAppHandler : MonoBehaviour {
	
	/// <summary>
	/// Product ids sent to GoogleIAB. In updateDataOnInAppSuccess, Coins4–7 add to player cash and
	/// Cash1–7 add to player coins. Coins1 refills energy, and Coins2 and Coins3 unlock episodes
	/// without being consumed.
	/// </summary>
	public const string InAppID_Coins1 = "hse.energy";
	public const string InAppID_Coins2 = "hse.epi3";
	public const string InAppID_Coins3 = "hse.epi4";
	public const string InAppID_Coins4 = "hse.gem1";
	public const string InAppID_Coins5 = "hse.gem2";
	public const string InAppID_Coins6 = "hse.gem3";
	public const string InAppID_Coins7 = "sase0007";

	public const string InAppID_Cash1 = "hse.gold1";
	public const string InAppID_Cash2 = "hse.gold2";
	public const string InAppID_Cash3 = "hse.gold3";
	public const string InAppID_Cash4 = "sase0011";
	public const string InAppID_Cash5 = "sase0012";
	public const string InAppID_Cash6 = "sase0013";
	public const string InAppID_Cash7 = "sase0014";

	/// <summary>
	/// Amounts credited or reported per product. For example, a verified hse.gem2 adds Coins5 = 300
	/// through incrementPlayerCash, and hse.gold3 adds Cash3 = 4200 through incrementPlayerCoins.
	/// </summary>
	public const int Energy1 = 10;
	public const int Coins1 = 15;
	public const int Coins2 = 15;
	public const int Coins3 = 15;
	public const int Coins4 = 80;
	public const int Coins5 = 300;
	public const int Coins6 = 650;
	public const int Coins7 = 900;
	public const int Cash1 = 500;
	public const int Cash2 = 2000;
	public const int Cash3 = 4200;
	public const int Cash4 = 41250;
	public const int Cash5 = 62500;
	public const int Cash6 = 130000;
	public const int Cash7 = 225000;
	
	/// <summary>
	/// Set true in billingSupportedEvent, just before the first inventory query is sent.
	/// </summary>
	public static bool ShouldQueryInventory = false;
	/// <summary>
	/// While false, both inventory success and inventory failure raise AdStatusRecieved(false).
	/// </summary>
	public static bool areAdsDisabled = false;


	/// <summary>
	/// These four events start with an empty delegate so they can be raised with no null check,
	/// even when no screen is subscribed.
	/// </summary>
	public static event Action<bool> AdStatusRecieved = delegate{};
	public static event Action<int> CashPurchased = delegate{};
	public static event Action InAppCanceled = delegate{};
	public static event Action InAppCompleted = delegate{};

	public static event Action ContinuePurchased;
	public static event Action AirstrikePurchased;
	
	
	private bool doneInit = false;
	private bool shownOnce = false;
	
	public static int[] GoldQuantities = new int[]{ 15,40,80,160,250,450,700,1000};
	public static int[] CashQuantities = new int[]{ 2070,5520,11040,22080,34500,62100,96600,96600,138000};

	/// <summary>
	/// Static so the guard is shared by every instance and by static callers such as
	/// InAppScreenHandler.Start, which keeps GoogleIAB.init to one call per process.
	/// </summary>
	private static bool initialized = false;

	public void Start () {
		// Keeps this object and its billing event subscriptions alive across scene loads, so
		// callbacks for a purchase begun in one scene still arrive.
		DontDestroyOnLoad(this);
		initialize();
	}
	
	/// <summary>
	/// Called by name through Invoke one second after an energy purchase, so renaming it breaks
	/// that call without a compile error.
	/// </summary>
	private void inappPurchased(){
		Constants.isInappPurchased = true;
	}

	public static void initialize() {

		if(!initialized) {
			string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init(key);

			initialized = true;
		}
		else {
			Debug.Log("InAppHandler: InApp Already initialized.");
		}

	}

	void OnEnable() {
		// Each subscription here is matched by a removal in OnDisable. A handler added here
		// without its removal would keep receiving plugin callbacks after this object is disabled.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
 		
	}
	

	void AdStatus(bool status){
		print("Ad Status = "+ status);
	}

	void OnDisable() {
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void OnDestroy(){}

	#region Billing Events
	
	void itemDataRequestFailedEvent() {
		Debug.Log("InAppHandler: itemDataRequestFailedEvent");
	}
	
	
	void purchaseUpdatesRequestFailedEvent() {
		Debug.Log("InAppHandler: purchaseUpdatesRequestFailedEvent");
	}
	
	
	void onSdkAvailableEvent(bool isTestMode) {
		Debug.Log("InAppHandler: onSdkAvailableEvent. isTestMode: " + isTestMode);
	}
	
	
	void onGetUserIdResponseEvent(string userId) {
		Debug.Log("InAppHandler: onGetUserIdResponseEvent: " + userId);
	}
	
	
	#endregion

	
	#region GoogleIABManager Events
	
	void billingSupportedEvent() {
		// The query answer arrives later in queryInventorySucceededEvent or
		// queryInventoryFailedEvent.
		ShouldQueryInventory = true;

		GoogleIAB.queryInventory(new string[] {InAppID_Coins1,InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,
			InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7});

	
	}
	
	
	void billingNotSupportedEvent(string error) {
		Debug.Log("InAppHandler: billingNotSupportedEvent: " + error);
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "InAppHandler: purchaseSucceededEvent: " + purchase );
	}
	
	/// <summary>
	/// Handles every inventory query: startup, RestorePurchases and the already-owned retry in
	/// purchaseFailedEvent. Prices are written by productId, so a later query overwrites earlier
	/// entries rather than adding duplicates. Owned purchases other than the two episode ids are
	/// ignored here.
	/// </summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		Debug.Log(string.Format("InAppHandler: queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Utils.logObject(purchases);
		Utils.logObject(skus);

		for(int i = 0; i < skus.Count; i++){
			Constants.InApp_PriceList[skus[i].productId] = skus[i].price;
		}

		// Check for episode purchase
		for(int i = 0; i < purchases.Count;i++){
			GooglePurchase obj = purchases[i];
			if(obj.productId.Equals(InAppHandler.InAppID_Coins2) || obj.productId.Equals(InAppHandler.InAppID_Coins3)){
				verifyOwnedEpisode(obj);
			}
		}

		if(!areAdsDisabled){
			AdStatusRecieved(false);
		}
	}
	
	
	// used to consume a failed test purchase. Must be called on application startup. Use @adb shell@
	// directly from the command prompt:@adb shell "am broadcast -a com.android.vending.billing.PURCHASE -e
	// item_id android.test.purchased --ei response_code 1"@ and then call this method or can call this on application startup
	public static void consumeAndroidTestPurchase() {
		GoogleIAB.consumeProduct( "android.test.purchased" );
		Debug.Log( "InAppHandler: consumeAndroidTestPurchase code" );
	}
	
	
	/// <summary>
	/// Sends the stored receipt JSON and signature to the server again. The flag set depends on the
	/// sku the server returns, not on the local productId. For example, a Success with sku hse.epi4
	/// sets Constants.episode4; any other status only logs.
	/// </summary>
	private void verifyOwnedEpisode(GooglePurchase purchase) {
		ServerCallHandler.VerifyInappPurchase(this, purchase.originalJson, purchase.signature, (code, msg, sku) => {
			switch (code)
			{
				case ServerConstants.ResponceStatusCodes.Success:
					if(sku != null && sku.Equals(InAppHandler.InAppID_Coins2)){
						Constants.episode3 = true;
					}
					else if(sku != null && sku.Equals(InAppHandler.InAppID_Coins3)){
						Constants.episode4 = true;
					}
					break;
				default:
					Debug.Log("InAppHandler: Owned episode verification failed: " + msg);
					break;
			}
		});
	}


	void queryInventoryFailedEvent(string error) {
		Debug.Log("InAppHandler: queryInventoryFailedEvent: " + error);
		if(!areAdsDisabled){
			AdStatusRecieved(false);
		}

	}
	
	
	/// <summary>
	/// Google has charged the player but nothing is credited yet. Crediting waits for the server
	/// answer in verifyReceiptForAndroid.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
		Debug.Log("InAppHandler: purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		verifyReceiptForAndroid(purchaseData,signature);
	}


/// <summary>
/// Asks the game server to check the purchase data and signature. On Success, the sku returned by
/// the server decides what updateDataOnInAppSuccess credits.
/// </summary>
public void verifyReceiptForAndroid(string purchaseData, string signature)
	{
		Debug.Log("InAppHandler: verifyReceiptForAndroid. purchaseData: " + purchaseData + ", signature: " + signature);

		ServerCallHandler.VerifyInappPurchase(this, purchaseData, signature, (code, msg, sku) => {
			
			switch (code)
			{
				case ServerConstants.ResponceStatusCodes.Success:
					ServerCallHandler.PrintMessageInLog("Verification Success: " + msg);
					Debug.Log("InAppHandler: Purchase successful with Product_id: " + sku);
					updateDataOnInAppSuccess(sku, purchaseData, signature);
					break;
				default:
					ServerCallHandler.PrintMessageInLog("InAppHandler: Verification Failed: " + msg);
					Debug.Log("InAppHandler: Verification Failed: " + sku);
					// On failure the listeners are dropped without InAppCanceled being raised, so
					// a waiting screen gets no cancel callback.
					InAppCanceled = delegate{};
					InAppCompleted = delegate{};
					break;
			}
			
		});
	}

	/// <summary>
	/// The parameter named purchase holds the verified product id. Callers of InAppCompleted fire
	/// once, then both events are reset so the next purchase starts with no listeners.
	/// </summary>
	void updateDataOnInAppSuccess(string purchase, string purchaseData, string signature)
	{


		Debug.Log("InAppHandler: purchaseSucceededEvent: " + purchase);
		InAppCompleted();
		InAppCompleted = delegate{};
		InAppCanceled = delegate{};


		// Exact string comparison against each id. A verified sku matching none of them credits
		// nothing, but InAppCompleted has already fired above. Each consumable branch calls
		// consumeProduct so the same product can be bought again.
		if( purchase.Equals(InAppID_Coins1)) {
			
			Debug.Log("InAppHandler: purchase : hse.energy");
			GoogleIAB.consumeProduct(InAppID_Coins1);
			EnergyManager.FillEnergy();
			// Sets Constants.isInappPurchased one second later instead of at once.
			Invoke("inappPurchased",1f);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(100,"energy,", purchase, purchaseData, signature);
			CashPurchased(15);

		}
		else if( purchase.Equals(InAppID_Coins2)) {

			// The episode products are not consumed, so they stay owned. Later inventory queries
			// re-verify them in verifyOwnedEpisode.
			SingeltonBase<EpisodeManager>.Instance.InappPurchased(2);

			CashPurchased(15);
		
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(100,"episode3,", purchase, purchaseData, signature);
			
		}
		else if( purchase.Equals(InAppID_Coins3)) {

			SingeltonBase<EpisodeManager>.Instance.InappPurchased(3);

			CashPurchased(15);
		
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(100,"episode4,", purchase, purchaseData, signature);
			
		}
		else if(purchase.Equals(InAppID_Coins4)){

			GoogleIAB.consumeProduct( InAppID_Coins4 );
			// Ids named Coins go to the cash balance. For example, hse.gem1 adds 80 cash and
			// reports 80 through CashPurchased.
			PreferenceManager.incrementPlayerCash( Coins4 );
			CashPurchased(Coins4);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(100,"gems,", purchase, purchaseData, signature);

		}
		else if(purchase.Equals(InAppID_Coins5)){

			GoogleIAB.consumeProduct( InAppID_Coins5 );
			PreferenceManager.incrementPlayerCash( Coins5 );
			CashPurchased(Coins5);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(Coins5,"gems,", purchase, purchaseData, signature);

		}
		else if(purchase.Equals(InAppID_Coins6)){

			GoogleIAB.consumeProduct( InAppID_Coins6 );
			PreferenceManager.incrementPlayerCash( Coins6 );
			CashPurchased(Coins6);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(Cash1,"gems,", purchase, purchaseData, signature);
		}
		else if(purchase.Equals(InAppID_Coins7)){

			GoogleIAB.consumeProduct( InAppID_Coins7 );
			PreferenceManager.incrementPlayerCash( Coins7 );
			CashPurchased(Coins7);
		}


		// For gold
		else if( purchase.Equals(InAppID_Cash1)){

			GoogleIAB.consumeProduct( InAppID_Cash1 );
			// Ids named Cash go to the coin balance. For example, hse.gold1 adds 500 coins and
			// reports 500.
			PreferenceManager.incrementPlayerCoins( Cash1 );
			CashPurchased(Cash1);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(100,"gold,", purchase, purchaseData, signature);

		}
		else if(purchase.Equals(InAppID_Cash2)){

			GoogleIAB.consumeProduct( InAppID_Cash2 );
			PreferenceManager.incrementPlayerCoins( Cash2 );
			CashPurchased(Cash2);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(Coins5,"gold,", purchase, purchaseData, signature);

		}
		else if(purchase.Equals(InAppID_Cash3)){

			GoogleIAB.consumeProduct( InAppID_Cash3 );
			PreferenceManager.incrementPlayerCoins( Cash3 );
			CashPurchased(Cash3);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(Cash1,"gold,", purchase, purchaseData, signature);
		}
		else if(purchase.Equals(InAppID_Cash4)){

			GoogleIAB.consumeProduct( InAppID_Cash4 );
			PreferenceManager.incrementPlayerCoins( Cash4 );
			CashPurchased(Cash4);

		}
		else if(purchase.Equals(InAppID_Cash5)){

			GoogleIAB.consumeProduct( InAppID_Cash5 );
			PreferenceManager.incrementPlayerCoins( Cash5 );
			CashPurchased(Cash5);
		}
		else if(purchase.Equals(InAppID_Cash6)){

			GoogleIAB.consumeProduct( InAppID_Cash6 );
			PreferenceManager.incrementPlayerCoins( Cash6 );
			CashPurchased(Cash6);

		}
		else if(purchase.Equals(InAppID_Cash7)){

			GoogleIAB.consumeProduct( InAppID_Cash7 );
			PreferenceManager.incrementPlayerCoins( Cash7 );
			CashPurchased(Cash7);

		}

	}
	
	/// <summary>
	/// For "Item Already Owned", inventory is queried again instead of cancelling, so an owned
	/// episode gets re-verified through queryInventorySucceededEvent. In both branches, listeners
	/// are then reset for the next purchase.
	/// </summary>
	void purchaseFailedEvent(string error, int errorcode) {
		Debug.Log("InAppHandler: purchaseFailedEvent: " + error);
		if(error.Contains("Item Already Owned")){
			Debug.Log("InAppHandler: Item Already Owned, now querying");
			GoogleIAB.queryInventory(new string[] {InAppID_Coins1,InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,
				InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7});
		}
		else{
			InAppCanceled();
		}
		InAppCanceled = delegate{};
		InAppCompleted = delegate{};

		
	}
	
	
	void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		Debug.Log("InAppHandler: consumePurchaseSucceededEvent: " + purchase);
	}
	
	
	void consumePurchaseFailedEvent(string error) {

		Debug.Log("InAppHandler: consumePurchaseFailedEvent: " + error);
	}
	
	

	#endregion



	public static void Purchase_AdRemoval()
	{
		Debug.Log("InAppHandler: Purchasing ad removal");

	}
	
	/// <summary>
	/// Each Purchase_* starts a Google Play purchase. The result comes back through
	/// purchaseCompleteAwaitingVerificationEvent or purchaseFailedEvent, so InAppCompleted and
	/// InAppCanceled listeners should be attached before calling.
	/// </summary>
	public static void Purchase_Cash1()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash1 );
	}
	
	public static void Purchase_Cash2()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash2 );
	}
	
	public static void Purchase_Cash3()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash3 );
	}
	
	public static void Purchase_Cash4()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash4 );
	}
	
	public static void Purchase_Cash5()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash5 );
	}
	
	public static void Purchase_Cash6()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash6 );
	}
	
	public static void Purchase_Cash7()
	{
		GoogleIAB.purchaseProduct( InAppID_Cash7 );
	}
	
	public static void Purchase_Coins1()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins1 );
	}

	public static void Purchase_Coins2()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins2 );
	}

	public static void Purchase_Coins3()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins3 );
	}
	
	public static void Purchase_Coins4()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins4 );
	}
	
	public static void Purchase_Coins5()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins5 );
	}
	
	public static void Purchase_Coins6()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins6 );
	}
	
	public static void Purchase_Coins7()
	{
		GoogleIAB.purchaseProduct( InAppID_Coins7 );
	}
	
	
	//Code For Restore IAP
	public static void RestorePurchases()
	{
		// Sends the same query as billingSupportedEvent. In effect it restores only the episode
		// unlocks, through verifyOwnedEpisode.
		GoogleIAB.queryInventory( new string[] {InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5, InAppID_Coins6, InAppID_Coins7, 
			InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6, InAppID_Cash7} );
	}
	
	
	/// <summary>
	/// Maps an iOS product id to its amount and raises CashPurchased only; PreferenceManager
	/// balances are not changed here. Only the ids listed below raise the event.
	/// </summary>
	void purchaseSuccessfulEvent_iOS(string  productID) {
		Debug.Log("*****purchaseSuccessfulEvent: "  + productID);

		if(productID.Equals(InAppHandler.InAppID_Coins1)){
			CashPurchased(Coins1);
		}
		else if(productID.Equals(InAppID_Coins2)){
			CashPurchased(Coins2);
		}
		else if(productID.Equals(InAppID_Coins3)){
			CashPurchased(Coins3);
		}
		else if(productID.Equals(InAppID_Coins4)){
			CashPurchased(Coins4);
		}
		else if(productID.Equals(InAppHandler.InAppID_Cash1)){
			CashPurchased(Cash1);
		}
		else if(productID.Equals(InAppHandler.InAppID_Cash2)){
			CashPurchased(Cash2);
		}
		else if(productID.Equals(InAppHandler.InAppID_Cash3)){
			CashPurchased(Cash3);
		}
		else if(productID.Equals(InAppHandler.InAppID_Cash4)){
			CashPurchased(Cash4);
		}
	}


	void purchaseFailureEvent_iOS(string productID) {
		Debug.Log("IOS: " + "******Store purchase fail" );
	}


}
