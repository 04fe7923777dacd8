/*
 * Drives a character shop screen: it previews caps, glasses, shirts, pants and shoes on the
 * selected player model, prices each item in coins or gems, and records purchases. Ownership lives
 * in PlayerPrefs keys made of the category name and a 1-based item number (for example "cap3").
 * Start seeds some of these keys, and StoreDataInList copies them into the per-category ID lists.
 * ShowData sets the static itemType, and GetItem, ShowItemRef, OpenConfirmBuyPopUp, BuyItem and
 * AlreadyRemoveItems all branch on it, so a category must be shown before its items are clicked. A
 * purchase runs OpenConfirmBuyPopUp, which stores buyItemNum, then BuyYesEvent, which passes it to
 * BuyItem; CLoseConfirmBuyPopUp then restores the saved look through RevertPlayer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerCustomizationManager : MonoBehaviour {

	public GameObject mainMenuBG;
	/// <summary>
	/// Indexed by PlayerCustomizeSelectPlayer.playerNum; each entry holds that player's cap and
	/// glasses objects, clothing materials and its saved cap, glasses and pant choices.
	/// </summary>
	public PlayerMetaData[] players;

	public Sprite coinsSprite;
	public Sprite gemSprite;

	/// <summary>
	/// Parallel to images: slot j of these two arrays shows the price and currency icon of item j+1
	/// of the current category.
	/// </summary>
	public Text[] itemPriceTextUI;
	public Image[] itemPriceImage;

	public Text playerCoinsText;
	public Text playerGemsText;


	/**
	 Player accessories
	 */
	public Material shirt;
	public Material pant;
	public Material shoes;
	/// <summary>
	/// One icon slot per item. ShowData walks these in order and uses the slot position to pick the
	/// icon, price and currency, so every per-category price and currency list needs at least as
	/// many entries as this array.
	/// </summary>
	public Image[] images;

	public Text heading;

	public GameObject[] glasses;
	public GameObject[] caps;

	/// <summary>
	/// Item numbers (1-based) the player owns in each category. StoreDataInList fills them from
	/// PlayerPrefs and BuyItem appends to them; AlreadyRemoveItems and ShowItemRef subtract 1 to
	/// index the UI and model arrays.
	/// </summary>
	public List<int> playerCapsID;
	public List<int> playerShoesID;
	public List<int> playerGlassesID;
	public List<int> playerPantID;
	public List<int> playerShirtID;

	/// <summary>
	/// Price per item at index item number - 1; the currency comes from the matching InAppType list
	/// at the same index.
	/// </summary>
	public List<int> capPrices;
	public List<int> shoesPrices;
	public List<int> shirtPrices;
	public List<int> pantPrices;
	public List<int> glassesPrices;

	/// <summary>
	/// One price badge per item slot; hiding badge n-1 marks item n as owned. ResetPriceList turns
	/// them all on before the owned ones are hidden again.
	/// </summary>
	public GameObject[] priceListUI;

	/// <summary>
	/// Currency code per item: "c" charges coins and "g" charges gems. ShowData shows the gem icon
	/// for any code other than "c", while OpenConfirmBuyPopUp and BuyItem act only on exactly "c"
	/// or "g".
	/// </summary>
	public List<string> capInAppType;
	public List<string> glassesInAppType;
	public List<string> shirtInAppType;
	public List<string> pantInAppType;
	public List<string> shoesInAppType;
	
	public GameObject playButton;
	public GameObject customizationButton;
	public GameObject playerCustomization;

	public AudioSource click;
	public AudioSource counter;
	/// <summary>
	/// Static, so other scripts can read it without a reference; within this class it is only set,
	/// to false, when PlayerOutOfCurrency leaves the shop.
	/// </summary>
	public static bool mainCamOff;
	/// <summary>
	/// Current category name: "cap", "glasses", "shirt", "pant" or "shoes". It is set by ShowData
	/// and, being static, is shared by every instance and keeps its value while this object is
	/// disabled.
	/// </summary>
	public static string itemType;

	public GameObject confirmBuy;
	public GameObject outOfCash;

	public Text confirmText;
	public Text outOfCashText;
	public GameObject itemOption;
	public GameObject itemTypes;
	/// <summary>
	/// Item number picked in OpenConfirmBuyPopUp and held until BuyYesEvent passes it to BuyItem.
	/// </summary>
	public int buyItemNum;

	/// <summary>
	/// Shirt and shoes textures for RevertPlayer to restore. Unlike the pant texture, which is kept
	/// on each player entry, these are held on the manager.
	/// </summary>
	public Texture previousShirt;
	public Texture previousShoes;
	public GameObject previoseGlasses;

	/// <summary>
	/// Per-slot overlays, hidden together with the price badge once an item is bought.
	/// </summary>
	public GameObject[] trialUI;

	/// <summary>
	/// Highest item number StoreDataInList checks in each category, 8 unless it is set in the
	/// inspector.
	/// </summary>
	public int TOTAL_SIZE = 8;

	// Use this for initialization
	void Start () 
	{
		
		// Item 1 of cap, shirt, pant and shoes is marked owned on every start, before
		// StoreDataInList reads the keys, so these items always land in the owned lists; glasses
		// get no free item.
		PlayerPrefs.SetInt("cap1",1);
		PlayerPrefs.SetInt("shirt1",1);
		PlayerPrefs.SetInt("pant1",1);
		PlayerPrefs.SetInt("shoes1",1);
		
		StoreDataInList();
		
		// Opening on the cap category sets itemType before any item button can be clicked.
		ShowData("cap");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Fills the icon grid for one category. It resets all price badges, stores the category in
	/// itemType, and hides the badges of owned items. Then, for each icon slot, it loads the sprite
	/// and sets the price and currency icon.
	/// </summary>
	public void ShowData(string type)
	{
		click.Play();
		ResetPriceList();
		itemType = type;
		heading.text = type;
		// i is the 1-based item number used in resource paths and j the 0-based slot used for the
		// price lists; both advance once per image, so i is always j+1.
		int i = 1;
		// This call reads itemType and only hides badges, so it must follow both the assignment
		// above and ResetPriceList. Without the reset, badges hidden for another category would
		// stay hidden.
		AlreadyRemoveItems(type);
		int j = 0;

		foreach (Image image in images)
		{
			// Example: type "shirt" with i = 3 loads the Resources path
			// playerCustomize/shirt/icon/shirt3.
			image.sprite = Resources.Load<Sprite>("playerCustomize/"+ type + "/icon/"+type+i);

			// Cap
			if (type == "cap") 
			{
				// An index past the end of a price or currency list throws, which ends the loop
				// early and leaves the remaining slots unfilled.
				string inApptype = capInAppType[j];
				if (inApptype == "c") 
				{
					itemPriceImage[j].sprite = coinsSprite;
				}
				else 
				{
					itemPriceImage[j].sprite = gemSprite;
				}
					
				itemPriceTextUI[j].text = capPrices[j].ToString();
			}

			// Glasses
			if (type == "glasses") 
			{
				string inApptype = glassesInAppType[j];
				if (inApptype == "c") 
				{
					itemPriceImage[j].sprite = coinsSprite;
				}
				else 
				{
					itemPriceImage[j].sprite = gemSprite;
				}
					
				itemPriceTextUI[j].text = glassesPrices[j].ToString();
			}

			// Shoes
			if (type == "shoes") 
			{
				string inApptype = shoesInAppType[j];
				if (inApptype == "c") 
				{
					itemPriceImage[j].sprite = coinsSprite;
				}
				else 
				{
					itemPriceImage[j].sprite = gemSprite;
				}
					
				itemPriceTextUI[j].text = shoesPrices[j].ToString();
			}

			// Pant
			if (type == "pant") 
			{
				string inApptype = pantInAppType[j];
				if (inApptype == "c") 
				{
					itemPriceImage[j].sprite = coinsSprite;
				}
				else 
				{
					itemPriceImage[j].sprite = gemSprite;
				}
					
				itemPriceTextUI[j].text = pantPrices[j].ToString();
			}

			// Shirt
			if (type == "shirt") 
			{
				string inApptype = shirtInAppType[j];
				if (inApptype == "c") 
				{
					itemPriceImage[j].sprite = coinsSprite;
				} else 
				{
					itemPriceImage[j].sprite = gemSprite;
				}
					
				itemPriceTextUI[j].text = shirtPrices[j].ToString();
			}


			j++;
			i++;
		}
	}

	/// <summary>
	/// Copies the player's chosen cap into preferences only when one is chosen; 0 means none and
	/// leaves the stored value untouched.
	/// </summary>
	public void CheckPlayerHasCap()
	{
		int num = PlayerCustomizeSelectPlayer.playerNum;
		if(players[num].playerCapSelected != 0)
		{
			PreferenceManager.SetPlayerCapNum(players[num].playerCapSelected);
		}
	}

	/// <summary>
	/// Same rule as CheckPlayerHasCap for glasses: a selection of 0 writes nothing.
	/// </summary>
	public void CheckPlayerHasGlasses()
	{
		int num = PlayerCustomizeSelectPlayer.playerNum;
		if(players[num].playerGlassesSelected != 0)
		{
			PreferenceManager.SetPlayerGlasses(players[num].playerGlassesSelected);
		}
	}

	// Called on clicking a item in item option list
	public void GetItem(int itemNum)
	{
		
		//GA REPORT
		GAManager.Instance.LogDesignEvent("CCharacterCustomization:" + itemType + itemNum + "::Clicked");
		
		click.Play();
		// Applies the clicked item to the selected player and records it as the look to keep,
		// which RevertPlayer later reapplies.
		int num = PlayerCustomizeSelectPlayer.playerNum;

		// Setting the texture to player as per the item clocked in UI menu. For e.g. If cap is clicked,
		// then show player with that cap

		// Cap
		if (itemType == "cap") 
		{
			// All caps are hidden first so that exactly one shows. itemNum is 1-based, so item 1
			// is caps[0].
			foreach(GameObject cap in players[num].caps)
			{
				cap.SetActive(false);
			}

			players[num].caps[itemNum-1].SetActive(true);
			players[num].previousCap = players[num].caps[itemNum-1];

            // The choice is also saved through PreferenceManager, so it outlasts this screen.
            players[num].playerCapSelected = itemNum;
            PreferenceManager.SetPlayerCapNum(itemNum);
        }

		// Glasses
		if (itemType == "glasses") 
		{
			foreach(GameObject glasses in players[num].glasses)
			{
				glasses.SetActive(false);
			}

			players[num].glasses[itemNum-1].SetActive(true);
			// The glasses choice is kept on each player, like previousCap.
			players[num].previoseGlasses = players[num].glasses[itemNum-1];




            players[num].playerGlassesSelected = itemNum;
            PreferenceManager.SetPlayerGlasses(itemNum);
        }

		// Shirt
		if (itemType == "shirt") 
		{
			// Example: itemNum 2 loads playerCustomize/shirt/texture/Shirt_tex2 onto the shirt
			// material.
			players[num].shirt.mainTexture = Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "Shirt_tex" + itemNum);
			// This is stored on the manager, not on the player entry, so RevertPlayer applies this
			// shirt to whichever player is selected.
			previousShirt = players[num].shirt.mainTexture;
		}
        // Pants
        if (itemType == "pant") 
		{
			// Pant textures use the Jeans_tex prefix, and the saved texture is kept on the player
			// entry.
			players[num].pant.mainTexture = Resources.Load<Texture>("playerCustomize/" + itemType + "/texture/" + "Jeans_tex" + itemNum);
			players[num].previousPant = players[num].pant.mainTexture;
		}
			
		// Shoes
		if (itemType == "shoes") 
		{
			// Shoes textures use only the tex prefix, for example tex4 for item 4.
			players[num].shoes.mainTexture = Resources.Load<Texture>("playerCustomize/" + itemType + "/texture/" + "tex" + itemNum);
			previousShoes = players[num].shoes.mainTexture;
		}
	}

	/// <summary>
	/// Closes the confirm popup, leaves the shop and opens the main menu's coin offer. This object
	/// is turned off last, after the menu buttons have been shown again.
	/// </summary>
	public void PlayerOutOfCurrency()
	{
		// Closing the popup first also runs RevertPlayer, so a previewed item is taken off before
		// the shop is left.
		CLoseConfirmBuyPopUp();
		mainCamOff = false;
		// MainMenuManager.Instance must exist by the time this runs.
		MainMenuManager.Instance.OnAdCoinsPressed();
		playerCustomization.SetActive(false);
		playButton.SetActive(true);
		customizationButton.SetActive(true);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Charges the price of item itemNum in the current category and unlocks it. If the balance is
	/// short, it leaves the shop for the coin offer instead.
	/// </summary>
	public void BuyItem(int itemNum)
	{
		click.Play();
		// The balance is read again here at confirm time rather than reusing the value checked in
		// OpenConfirmBuyPopUp.
		int tempCurrency = 0;

		// Buying Cap
		if (itemType == "cap") 
		{
			// Item 1 reads capInAppType[0] and capPrices[0]. The coin and gem checks are two
			// separate ifs, so a code that is neither "c" nor "g" charges nothing.
			if (capInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();

				// An equal balance is enough: 100 coins buy a 100-coin cap and leave 0.
				if (tempCurrency >= capPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					// After the charge, the new balance is saved and shown, and the key (for
					// example "cap3" = 1) is set so StoreDataInList finds it on the next start.
					// The item is then added to the owned list, its badge and overlay are hidden,
					// and it is worn.
					tempCurrency -= capPrices[itemNum-1];
					PreferenceManager.setPlayerCoins(tempCurrency);
					playerCoinsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("cap"+itemNum.ToString(),1);
					playerCapsID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					// GetItem runs before CLoseConfirmBuyPopUp, so the bought cap is saved as
					// previousCap first and the revert inside the close keeps it on.
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					// A short coin balance at confirm time leaves the shop for the main menu offer
					// rather than staying on the grid.
					PlayerOutOfCurrency();
				}
			}

			// Same steps as the coin branch, but charged from and saved to the gem balance through
			// getPlayerCash and setPlayerCash.
			if (capInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= capPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= capPrices[itemNum-1];
					PreferenceManager.setPlayerCash(tempCurrency);
					playerGemsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("cap"+itemNum.ToString(),1);
					playerCapsID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();
				}
			}
		}

		// Buying Glasses
		else if(itemType == "glasses")
		{
			if (glassesInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= glassesPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= glassesPrices[itemNum-1];
					PreferenceManager.setPlayerCoins(tempCurrency);
					playerCoinsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("glasses"+itemNum.ToString(),1);
					playerGlassesID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();
				}
			}

			if (glassesInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= glassesPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= glassesPrices[itemNum-1];
					PreferenceManager.setPlayerCash(tempCurrency);
					playerGemsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("glasses"+itemNum.ToString(),1);
					playerGlassesID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();
				}
			}
		} 

		// Buying Shirt
		else if(itemType == "shirt")
		{
			if (shirtInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= shirtPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= shirtPrices[itemNum-1];
					PreferenceManager.setPlayerCoins(tempCurrency);
					playerCoinsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("shirt"+itemNum.ToString(),1);
					playerShirtID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();										
				}
			}

			if (shirtInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= shirtPrices[itemNum-1]) 
				{
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= shirtPrices[itemNum-1];
					PreferenceManager.setPlayerCash(tempCurrency);
					playerGemsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("shirt"+itemNum.ToString(),1);
					playerShirtID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();										
				}
			}
		}

		// Buying Pant
		else if(itemType == "pant")
		{
			if (pantInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= pantPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= pantPrices[itemNum-1];
					PreferenceManager.setPlayerCoins(tempCurrency);
					playerCoinsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("pant"+itemNum.ToString(),1);
					playerPantID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();
				}
			}

			if (pantInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= pantPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= pantPrices[itemNum-1];
					PreferenceManager.setPlayerCash(tempCurrency);
					playerGemsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("pant"+itemNum.ToString(),1);
					playerPantID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();
				}
			}
		}

		// Buying Shoes
		else if(itemType == "shoes")
		{
			if (shoesInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= shoesPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= shoesPrices[itemNum-1];
					PreferenceManager.setPlayerCoins(tempCurrency);
					playerCoinsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("shoes"+itemNum.ToString(),1);
					playerShoesID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();
				}
			}

			if (shoesInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= shoesPrices[itemNum-1]) 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:Bought:" + itemType + itemNum);
					
					counter.Play();
					tempCurrency -= shoesPrices[itemNum-1];
					PreferenceManager.setPlayerCash(tempCurrency);
					playerGemsText.text = tempCurrency.ToString();
					PlayerPrefs.SetInt("shoes"+itemNum.ToString(),1);
					playerShoesID.Add(itemNum);
					priceListUI[itemNum-1].SetActive(false);
					trialUI[itemNum-1].SetActive(false);
					GetItem(itemNum);
					CLoseConfirmBuyPopUp();
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					PlayerOutOfCurrency();										
				}
			}
		}
	}

	// Already brought items are not shown again
	public void AlreadyRemoveItems(string type)
	{
		if (itemType == "cap") 
		{
			for (int i=0; i<playerCapsID.Count; i++) 
			{
				// Owned ID n hides badge n-1; an ID larger than priceListUI.Length throws.
				priceListUI[playerCapsID[i]-1].SetActive(false);
			}
		}

		if (itemType == "glasses") 
		{
			for (int i=0; i<playerGlassesID.Count; i++) 
			{
				priceListUI[playerGlassesID[i]-1].SetActive(false);
			}
		}

		if (itemType == "shirt") 
		{
			for (int i=0; i<playerShirtID.Count; i++) 
			{
				priceListUI[playerShirtID[i]-1].SetActive(false);
			}
		}

		if (itemType == "pant") 
		{
			for (int i=0; i<playerPantID.Count; i++) 
			{
				priceListUI[playerPantID[i]-1].SetActive(false);
			}
		}

		if (itemType == "shoes") 
		{
			for (int i=0; i<playerShoesID.Count; i++) 
			{
				priceListUI[playerShoesID[i]-1].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows every badge again, so a category switch starts with all prices visible.
	/// </summary>
	public void ResetPriceList()
	{
		for (int i=0; i<priceListUI.Length; i++) 
		{
			priceListUI[i].SetActive(true);
		}
	}

	// Storing Data from player prefs to local list for easy access
	public void StoreDataInList()
	{
		for (int i=1; i<=TOTAL_SIZE; i++) 
		{
			if (PlayerPrefs.GetInt("cap"+i.ToString(),0) == 1) 
			{
				playerCapsID.Add(i);
			}			
		}

		for (int i=1; i<=TOTAL_SIZE; i++) 
		{
			if (PlayerPrefs.GetInt("pant"+i.ToString(),0) == 1) 
			{
				playerPantID.Add(i);
			}			
		}

		for (int i=1; i<=TOTAL_SIZE; i++) 
		{
			if (PlayerPrefs.GetInt("shirt"+i.ToString(),0) == 1) 
			{
				playerShirtID.Add(i);
			}			
		}

		for (int i=1; i<=TOTAL_SIZE; i++) 
		{
			if (PlayerPrefs.GetInt("shoes"+i.ToString(),0) == 1) 
			{
				playerShoesID.Add(i);
			}			
		}

		for (int i=1; i<=TOTAL_SIZE; i++) 
		{
			if (PlayerPrefs.GetInt("glasses"+i.ToString(),0) == 1) 
			{
				playerGlassesID.Add(i);
			}			
		}


	}

	/// <summary>
	/// First step of a purchase. It remembers the item, hides the item grids, and then shows either
	/// a confirm prompt with the price and currency or, if the balance is short, the
	/// out-of-currency popup. Nothing is charged here.
	/// </summary>
	public void OpenConfirmBuyPopUp(int itemNum)
	{
		// Kept so that BuyYesEvent can pass the same item to BuyItem.
		buyItemNum = itemNum;
		itemOption.SetActive(false);
		itemTypes.SetActive(false);
		click.Play();
		int tempCurrency = 0;

		// For Caps
		if (itemType == "cap") 
		{
			if (capInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= capPrices[itemNum-1]) 
				{
					// Example: cap 2 priced 150 in coins gives the prompt "Do you want to buy Cap
					// with 150 gold".
					confirmText.text = "Do you want to buy Cap with " + capPrices[itemNum-1] + " gold";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					// Unlike BuyItem, a short balance here only opens the out-of-currency popup
					// and stays in the shop.
					OutOfCurrency("gold");					
				}
			}

			if (capInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= capPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Cap with " + capPrices[itemNum-1] + " gems";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					OutOfCurrency("gems");					
				}
			}
		}

		// For glasses
		else if(itemType == "glasses")
		{
			if (glassesInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= glassesPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Glasses with " + glassesPrices[itemNum-1] + " gold";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					OutOfCurrency("gold");					
				}
			}

			if (glassesInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= glassesPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Glasses with " + glassesPrices[itemNum-1] + " gems";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					OutOfCurrency("gems");					
				}
			}
		} 

		// For shirt
		else if(itemType == "shirt")
		{
			if (shirtInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= shirtPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Shirt with " + shirtPrices[itemNum-1] + " gold";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					OutOfCurrency("gold");					
				}
			}

			if (shirtInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= shirtPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Shirt with " + shirtPrices[itemNum-1] + " gems";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					OutOfCurrency("gems");					
				}
			}
		}

		// For pant
		else if(itemType == "pant")
		{
			if (pantInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= pantPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Pant with " + pantPrices[itemNum-1] + " gold";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					OutOfCurrency("gold");					
				}
			}

			if (pantInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= pantPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Pant with " + pantPrices[itemNum-1] + " gems";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					OutOfCurrency("gems");					
				}
			}
		}

		// For Shoes
		else if(itemType == "shoes")
		{
			if (shoesInAppType[itemNum-1] == "c") 
			{
				tempCurrency = Constants.getPlayerCoins();
				if (tempCurrency >= shoesPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Shoes with " + shoesPrices[itemNum-1] + " gold";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGold:"	+ itemType + itemNum);
					
					OutOfCurrency("gold");					
				}
			}

			if (shoesInAppType[itemNum-1] == "g") 
			{
				tempCurrency = Constants.getPlayerCash();
				if (tempCurrency >= shoesPrices[itemNum-1]) 
				{
					confirmText.text = "Do you want to buy Shoes with " + shoesPrices[itemNum-1] + " gems";
					confirmBuy.SetActive(true);
				} else 
				{
					//GA REPORT
					GAManager.Instance.LogDesignEvent("CharacterCustomization:NotEnoughGems:"	+ itemType + itemNum);
					
					OutOfCurrency("gems");					
				}
			}
		}
	}

	/// <summary>
	/// Replaces the item grids with the out-of-currency popup; currencyType is inserted into the
	/// message as given, such as "gold" or "gems".
	/// </summary>
	public void OutOfCurrency(string currencyType)
	{
		itemOption.SetActive(false);
		itemTypes.SetActive(false);
		outOfCashText.text = "You are out of " + currencyType +". Do you want to buy it?";
		outOfCash.SetActive(true);
	}

	/// <summary>
	/// Yes on the out-of-currency popup: shows the main menu background, restores the shop panels,
	/// then leaves through PlayerOutOfCurrency to the coin offer.
	/// </summary>
	public void WantToDoInApp()
	{
		mainMenuBG.SetActive(true);
		outOfCash.SetActive(false);
		itemOption.SetActive(true);
		itemTypes.SetActive(true);
		PlayerOutOfCurrency();
	}

	/// <summary>
	/// No on that popup: hides it and shows the item grids again, staying in the shop.
	/// </summary>
	public void NoInApp()
	{
		outOfCash.SetActive(false);
		itemOption.SetActive(true);
		itemTypes.SetActive(true);
	}

	// If player says yes before buying any item
	public void BuyYesEvent()
	{
		// Relies on buyItemNum from the last OpenConfirmBuyPopUp and on itemType from the last
		// ShowData.
		BuyItem(buyItemNum);
	}

	/// <summary>
	/// Closes the confirm prompt and brings back the item grids. RevertPlayer runs first, so a
	/// preview that was not bought is taken off.
	/// </summary>
	public void CLoseConfirmBuyPopUp()
	{
		RevertPlayer();
		confirmBuy.SetActive(false);
		itemOption.SetActive(true);
		itemTypes.SetActive(true);
	}

	// Reverting player to its default items that it is wearing
	// If player has not brought anything than it will wear default items
	// Else it will wear bought items
	public void RevertPlayer()
	{
		// Hides every cap and glasses object, then reshows the saved one if there is one. With
		// none saved, the player is left without a cap or glasses.
		int num = PlayerCustomizeSelectPlayer.playerNum;
		foreach(GameObject cap in players[num].caps)
		{
			cap.SetActive(false);
		}

		if (players[num].previousCap != null) 
		{
			players[num].previousCap.SetActive(true);
		}

		foreach(GameObject glasses in players[num].glasses)
		{
			glasses.SetActive(false);
		}

		// previoseGlasses, previousCap and previousPant belong to each player.
		if (players[num].previoseGlasses != null) 
		{
			players[num].previoseGlasses.SetActive(true);
		}
			
		// Textures saved by GetItem or ShowItemRef are put back: shirt and shoes come from the
		// manager fields, and pant from the player entry.
		if (players[num].shirt != null) 
		{
			players[num].shirt.mainTexture = previousShirt;
		}
			
		if(players[num].pant != null)
		{
			players[num].pant.mainTexture = players[num].previousPant;			
		}

		if (players[num].shoes != null) 
		{
			players[num].shoes.mainTexture = previousShoes;
		}

	}

	// Show the clicked item on player when using normal scroll and not buying it
	public void ShowItemRef(int itemNum)
	{
		int num = PlayerCustomizeSelectPlayer.playerNum;

		if (itemType == "cap") 
		{
			// Only owned IDs are scanned: if the active cap is owned, it becomes previousCap. If
			// the worn cap is itself an unowned preview, previousCap keeps its earlier value.
			for (int i = 0; i < playerCapsID.Count; i++)
			{
				if(players[num].caps[playerCapsID[i]-1].activeSelf)
				{
					players[num].previousCap = players[num].caps[playerCapsID[i]-1];
				}
			}


			foreach(GameObject cap in players[num].caps)
			{
				cap.SetActive(false);
			}



			// itemNum is 1-based here as well, so item 1 shows caps[0].
			players[num].caps[itemNum-1].SetActive(true);
		}

		if (itemType == "glasses") 
		{
			for (int i = 0; i < playerGlassesID.Count; i++)
			{
				if(players[num].glasses[playerGlassesID[i]-1].activeSelf)
				{
					players[num].previoseGlasses = players[num].glasses[playerGlassesID[i]-1];
				}
			}


			foreach(GameObject glasses in players[num].glasses)
			{
				glasses.SetActive(false);
			}

			players[num].glasses[itemNum-1].SetActive(true);
		}

		if (itemType == "shirt") 
		{
			for (int i = 0; i < playerShirtID.Count; i++)
			{
				// The match compares the material's texture with each owned shirt texture loaded
				// from Resources; a match saves it as previousShirt.
				if(players[num].shirt.mainTexture == Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "Shirt_tex" + playerShirtID[i]))
				{
					previousShirt = players[num].shirt.mainTexture;
				}
			}

			players[num].shirt.mainTexture = Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "Shirt_tex" + itemNum);
		}

		if (itemType == "pant") 
		{
			// The current trouser texture is saved before the preview replaces it, if it is owned.
			for (int i = 0; i < playerPantID.Count; i++)
			{
				// Pant textures match on the Jeans_tex prefix, and a match is stored on the player
				// entry.
				if(players[num].pant.mainTexture == Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "Jeans_tex" + playerPantID[i]))
				{
					players[num].previousPant = players[num].pant.mainTexture;	
				}
			}
			players[num].pant.mainTexture = Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "Jeans_tex" + itemNum);
		}

		if (itemType == "shoes") 
		{
			for (int i = 0; i < playerShoesID.Count; i++)
			{
				if(players[num].shoes.mainTexture == Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "tex" + playerShoesID[i]))
				{
					previousShoes = players[num].shoes.mainTexture;	
				}
			}
			// Example: a player wearing tex2 with shoes 2 owned clicks item 5; tex2 is saved in
			// previousShoes and tex5 is put on.
			players[num].shoes.mainTexture = Resources.Load<Texture>("playerCustomize/"+itemType+ "/texture/" + "tex" + itemNum);
		}
	}
}
