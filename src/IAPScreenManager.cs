/*
 * Runs the in-app purchase screen: it slides panels and buttons between tween positions, tracks in
 * Scene whether a coin or cash panel is open, and starts purchases through InAppHandler while
 * logging events through GAManager. Start fills price labels from Constants.InApp_PriceList and
 * subscribes to cash purchases so the currency labels refresh. OnEnable and OnDisable tie a later
 * price refresh to the Google inventory query. Most Offer methods build one event string, attach
 * Fail and Success loggers to InAppHandler's cancel and complete events, then begin the purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class IAPScreenManager : MonoBehaviour
{
	/// <summary>
	/// Moved with MoveToPostion: panels sit at index 0 while open and 1 when hidden, and the
	/// category buttons return to index 0 whenever a panel or the screen closes.
	/// </summary>
	public AnimateTweenUsingPositionArray CoinsPanel;
	public AnimateTweenUsingPositionArray CashPanel;
	public AnimateTweenUsingPositionArray CoinsButton;
	public AnimateTweenUsingPositionArray CashButton;
	public AnimateTweenUsingPositionArray IAPScreen;

	/// <summary>
	/// 0 while the coin and cash buttons are shown, and 1 once onGetCoins, onGetCash or their NoGa
	/// variants open a panel. onBACK and onBackDummy read it and set it back to 0.
	/// </summary>
	int Scene = 0;

    public MainMenu MenuScript;
    public GameObject backBtn;

	/// <summary>
	/// Serializable, so Unity shows the inAppPrices array in the Inspector. Each entry pairs a
	/// product id with the object whose TextMesh shows its local price.
	/// </summary>
	[Serializable]
	public class InappProduct
	{
		public string productId;
		public GameObject priceText;
	}

	/// <summary>
	/// getLocalPrices walks this array by index and skips any entry whose productId is not a key in
	/// Constants.InApp_PriceList.
	/// </summary>
	public InappProduct[] inAppPrices;

    public Text coinText;
    public Text gemText;

    void Start ()
	{
        // Fills the labels from whatever prices are cached at this point;
        // queryInventorySucceededEvent refreshes them again later.
        getLocalPrices();
        InAppHandler.CashPurchased += UpdatePlayerCurrency;
    }
    void Update()
    {
    }

    /// <summary>
    /// The int argument is not read; both labels are reloaded from PreferenceManager, so they show
    /// stored totals rather than the amount just bought.
    /// </summary>
    public void UpdatePlayerCurrency(int c)
    {
        coinText.text = PreferenceManager.getPlayerCoins().ToString();
        gemText.text = PreferenceManager.getPlayerCash().ToString();
    }
    /// <summary>
    /// Appends ":AddGold" only if the flow string lacks it, so a flow "X" becomes "X:AddGold". The
    /// event is logged only on that first append, and reopening the panel logs nothing.
    /// </summary>
    void onGetCoins ()
	{
		Scene = 1;
		CoinsPanel.MoveToPostion (0, false, 0.3f, delegate {
		});
		CoinsButton.MoveToPostion (1, false, 0.2f);
		CashButton.MoveToPostion (1, false, 0);
		StartCoroutine (ShowBackButtonAfterDelay ());
		if(!Constants.IAPEventFlowString.Contains ("AddGold")){
			Constants.IAPEventFlowString += ":AddGold";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.IAPEventFlowString);
		}
	}

	/// <summary>
	/// GetComponentInChildren also searches backBtn itself, so the collider may sit on backBtn or
	/// on any child.
	/// </summary>
	void EnableBackBtn(){
		this.backBtn.GetComponentInChildren<BoxCollider>().enabled=true;
	}

	IEnumerator ShowBackButtonAfterDelay ()
	{
		yield return new WaitForSeconds (1);
	}

	IEnumerator HideBackButtonAfterDelay ()
	{
		yield return new WaitForSeconds (0.5f);

	}


	/// <summary>
	/// Same steps as onGetCoins for the cash panel, with ":AddCash" appended and logged at most
	/// once.
	/// </summary>
	void onGetCash ()
	{
		Scene = 1;
		CashPanel.MoveToPostion (0, false, 0.3f, delegate {
		});
		CoinsButton.MoveToPostion (1, false, 0.2f);
		CashButton.MoveToPostion (1, false, 0);
		StartCoroutine (ShowBackButtonAfterDelay ());
		if(!Constants.IAPEventFlowString.Contains ("AddCash")){
			Constants.IAPEventFlowString += ":AddCash";
				SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.IAPEventFlowString);
		}

	}

	/// <summary>
	/// Opens the coin panel like onGetCoins but leaves the flow string alone and logs no event.
	/// </summary>
	void onGetCoinsNoGa ()
	{
		Scene = 1;
		CoinsPanel.MoveToPostion (0, false, 0.3f);
		CoinsButton.MoveToPostion (1, false, 0.2f);
		CashButton.MoveToPostion (1, false, 0);
		StartCoroutine (ShowBackButtonAfterDelay ());
	}

	void onGetCashNoGa ()
	{
		Scene = 1;
		CashPanel.MoveToPostion (0, false, 0.3f);
		CoinsButton.MoveToPostion (1, false, 0.2f);
		CashButton.MoveToPostion (1, false, 0);
		StartCoroutine (ShowBackButtonAfterDelay ());
	}

	void hideTapdaqAd ()
	{
		SingeltonBase<NORRELIATapdaqHandler>.Instance.CloseMenuAd ();
	}

	public void ShowTapdaq ()
	{
        SingeltonBase<NORRELIATapdaqHandler>.Instance.showMainMenuTapdaq ();

    }

    /// <summary>
    /// MenuScript ignores input before any tween starts, and only the CashButton completion
    /// callback re-enables it. With Scene 0 the whole IAPScreen moves to position 1 and the method
    /// returns false. With Scene 1 the panels hide, the buttons return, Scene resets and it returns
    /// true, meaning only a panel closed.
    /// </summary>
    public bool onBACK()
    {
        ShowTapdaq ();
        MenuScript.SetIgnoreInput(true );
        if (Scene == 0)
        {
            IAPScreen.MoveToPostion(1, false, 0.0f);
            CoinsButton.MoveToPostion(0, false, 2);
            CashButton.MoveToPostion(0, false, 2, () => {
                MenuScript.SetIgnoreInput(false);
            });
            StartCoroutine(HideBackButtonAfterDelay());
            return false ;
        }
        else
        {

            Scene = 0;
            CoinsButton.MoveToPostion(0, false, 0.5f);
            CashButton.MoveToPostion(0, false, 0.5f, () => {
                MenuScript.SetIgnoreInput(false);
            });
            CoinsPanel.MoveToPostion(1, false, 0);
            CashPanel.MoveToPostion(1, false, 0);

            return true;
        }



    }



    /// <summary>
    /// Makes the same moves as onBACK but never touches MenuScript input and returns nothing. In
    /// the panel branch it closes the menu ad right after showing it.
    /// </summary>
    public void onBackDummy()
    {
        ShowTapdaq();
        if (Scene == 0)
        {
            ShowTapdaq();
            IAPScreen.MoveToPostion(1, false, 0.0f);
            CoinsButton.MoveToPostion(0, false, 2);
            CashButton.MoveToPostion(0, false, 2);

        }
        else
        {
            hideTapdaqAd();
            Scene = 0;
            CoinsButton.MoveToPostion(0, false, 0.5f);
            CashButton.MoveToPostion(0, false, 0.5f);
            CoinsPanel.MoveToPostion(1, false, 0);
            CashPanel.MoveToPostion(1, false, 0);
        }
    }

    /// <summary>
    /// gaString is fixed when the offer is picked, e.g. flow "X:AddGold" gives
    /// "X:AddGold:BuyGold15". Both lambdas capture it, so the later cancel or completion logs it
    /// with ":Fail" or ":Success". They are attached before the purchase call so they are in place
    /// when InAppHandler raises either event.
    /// </summary>
    public void Offer1Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 15;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins1  ();
    }

    /// <summary>
    /// Uses the fixed tag "Episode:Episode3" instead of the flow string and logs ":Clicked" before
    /// the purchase.
    /// </summary>
    public void Offer2Selected()
    {
        string gaString = "Episode:Episode3";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Clicked");
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins2 ();
    }

    public void Offer3Selected()
    {
        string gaString = "Episode:Episode4";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Clicked");
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins3 ();
    }

    public void Offer4Selected()
    {
        // The number after ":BuyGold" only labels the event. Which product is bought depends on
        // the Purchase_Coins method called.
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 80;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins4();
    }

    public void Offer5Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 300;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += (() =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        });
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins5();
    }

    public void Offer6Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 650;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Coins6();
    }

    void Offer6aSelected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 900;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins7();
    }

    void Offer6bSelected()
    {
    }

    public void Offer7Selected()
    {
        // Cash offers use the same pattern with ":BuyCash", e.g. "X:AddCash:BuyCash500", and call
        // the matching Purchase_Cash method.
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 500;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash1();
    }

    public void Offer8Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 2000;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash2();
    }

    public void Offer9Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 4200;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash3();
    }

    void Offer10Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 41250;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash4();
    }

    void Offer11Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 62500;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash5();
    }

    void Offer12Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 130000;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash6();
    }

    void Offer12aSelected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 225000;
        SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash7();
    }

    void Offer12bSelected()
    {
    }

    /// <summary>
    /// The purchase is requested before the event is logged. The tag uses the stored level number,
    /// so level 5 gives "Level5:Store:RemoveAds".
    /// </summary>
    void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:RemoveAds");
    }

    /// <summary>
    /// Only product ids found in Constants.InApp_PriceList change their label, so an empty list or
    /// a missing id leaves the current text. Each priceText needs a TextMesh component, since
    /// GetComponent returns null otherwise and the assignment throws.
    /// </summary>
    public void getLocalPrices()
    {
        if (Constants.InApp_PriceList.Count > 0)
        {
            for (int i = 0; i < inAppPrices.Length; i++)
            {
                if (Constants.InApp_PriceList.ContainsKey(inAppPrices[i].productId))
                {
                    inAppPrices[i].priceText.GetComponent<TextMesh>().text = Constants.InApp_PriceList[inAppPrices[i].productId];
                }
            }
        }

        foreach (KeyValuePair<string, string> kvp in Constants.InApp_PriceList)
        {
        }
    }

    void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
	}


	void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
	}

	// The cash handler added in Start is removed with the screen.
	void OnDestroy()
	{
		InAppHandler.CashPurchased -= UpdatePlayerCurrency;
	}

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // Both lists are ignored. Invoke calls getLocalPrices by name, so renaming that method
        // breaks this without a compile error. The refresh runs 0.2 seconds later rather than
        // inside the callback.
        Invoke("getLocalPrices", 0.2f);
    }

}
