/*
 * Store screen that shows the player's coin and cash balances and starts purchases. On enable it
 * shows the cash or coins panel according to Constants.CashSelected, tweens into view and
 * subscribes to InAppHandler events; OnDisable removes those subscriptions. Each OfferNSelected
 * starts Purchase_CashN and logs a design event. A credited purchase raises CashPurchased, which
 * reloads both balances from PreferenceManager.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {


	public TextMesh coinCurrency;
	public TextMesh cashCurrency;
	
	public GameObject CoinsPanel;
	public GameObject CashPanel; 


	// Use this for initialization
	
	void Start () {
		// InAppHandler.initialize is guarded by a static flag, so if billing is already set up
		// this call only logs.
		InAppHandler.initialize();
		reloadCash();
	}
	
	void OnEnable () {

		Debug.Log(Constants.CashSelected);

		if(Constants.CashSelected){
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		}
		else{
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}

		LeanTween.moveLocalY(gameObject,20f,1f).setEase(LeanTweenType.easeInBack);
		// Added on every enable and removed in OnDisable, so showing the screen again does not
		// stack handlers.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
	}


	void OnDisable () {
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}

	/// <summary>
	/// Ignores the amount passed and rereads both balances, so the labels always match
	/// PreferenceManager.
	/// </summary>
	void updateCash(int c){
		print("Coins bought"+c);
		reloadCash();
	}

	
	void reloadCash(){
		coinCurrency.text = string.Empty + PreferenceManager.getPlayerCoins ();
		
		cashCurrency.text = string.Empty + PreferenceManager.getPlayerCash ();
		

	}



	void AdStatus(bool status){
		print("Ad Status = "+ status);
		// Only true sets AdsRemoved; false leaves the saved setting unchanged.
		if(status){
			PreferenceManager.AdsRemoved = true;
		}
	}

	void Offer1Selected(){
		InAppHandler.Purchase_Cash1();
		// Builds a design event name from the current level, for example "Level3:Store:Coins25" at
		// level 3.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Store:Coins25");
	}
	
	void Offer2Selected(){
		InAppHandler.Purchase_Cash2();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Store:Coins75");
	}
	
	void Offer3Selected(){
		InAppHandler.Purchase_Cash3();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Store:Coins150");
	}
	
	void Offer4Selected(){
		InAppHandler.Purchase_Cash4();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Store:Coins275");
	}

	void Offer5Selected(){
		InAppHandler.Purchase_Cash5();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Store:Cash50000");
	}

	public void OnClosePressed(){
		LeanTween.moveLocalY(gameObject,500f,1f).setEase(LeanTweenType.easeSpring);
		// Deactivating runs OnDisable, which unsubscribes from InAppHandler events right away.
		gameObject.SetActive(false);
	}


}
