/*
 * Runs the shop for coin packs, hats, wings, suits and free items, mirroring per-item status
 * strings from GameData onto each item's "O" child (shown for status 1) and "E" child (shown for
 * status 2). Start caches those strings, paints the items and wires the click handlers. A click
 * equips or unequips an owned item, spends coins, or stores the chosen SKU and a three-string
 * payment entry in currentSKU and currentFTM before opening the pay dialog. The dialog's choice
 * reaches PayHandler, which starts an SMS or card purchase and clears the selection. Success
 * handlers parse the product name and grant the item through the Obtain methods, and status writes
 * in this class go through Set methods that update GameData and then re-read the cached string.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Coin-pack buttons; the last character of each object's name is its 1-based pack number, so a
    /// name ending in "2" maps to coinSKUArray[1] and row 1 of fortumoIAP.arrayCoinInfo.
    /// </summary>
    public GameObject[] coinItems;
    /// <summary>
    /// Hat buttons in 1-based order matching the digit at the end of each object's name; each one
    /// needs children named "O" and "E".
    /// </summary>
    public Transform[] hatItems;
    public Transform[] freeItems;
    public Transform[] wingItems;
    /// <summary>
    /// Suit and free buttons only need an "O" child, since their status is shown as on or off.
    /// </summary>
    public Transform[] suitItems;
    /// <summary>
    /// Cached copies of GameData's status strings, one digit per item in button order; the Set
    /// methods refresh them after each write so the Get methods read current values.
    /// </summary>
    private string allHatStatus;
    private string allWingStatus;
    private string allSuitStatus;
    private string allFreeStatus;
    private GoogleIAP iap;
    private FortumoIAP fortumoIAP;
    private AudioManager audioMgr;
    private string[] hatSKUArray;
    private string[] wingSKUArray;
    private string[] coinSKUArray;
    private string[] suitSKUArray;
    /// <summary>
    /// Pending selection between an item click and the pay dialog's choice: currentSKU goes to
    /// iap.Purchase, and currentFTM's three strings go in order to fortumoIAP.Purchase. Both are
    /// cleared after either pay path runs.
    /// </summary>
    private string currentSKU;
    private string[] currentFTM;
	/// <summary>
	/// Reads the four status strings before painting, because the Init methods work from the cached
	/// copies. Free items are painted but get no click handler in this method.
	/// </summary>
	private void Start ()
	{
		audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
		iap = transform.GetComponent<GoogleIAP>();
        fortumoIAP = transform.GetComponent<FortumoIAP>();
        allHatStatus = GameData.HatStatus;
        allFreeStatus = GameData.FreeStatus;
        allWingStatus = GameData.WingStatus;
        allSuitStatus = GameData.SuitStatus;
        //all Items' init
        InitThreeStatusItems (allHatStatus, hatItems);
        InitThreeStatusItems (allWingStatus, wingItems);
        InitTwoStatusItems (allSuitStatus, suitItems);
        InitTwoStatusItems (allFreeStatus, freeItems);
        //set google play  IAP id.
        hatSKUArray = new string[]
        {
            "com.ralvinia.nofatnodie.hat1",
            "com.ralvinia.nofatnodie.hat2",
            "com.ralvinia.nofatnodie.hat3",
            "com.ralvinia.nofatnodie.hat4",
            "com.ralvinia.nofatnodie.hat5"
        };
        wingSKUArray = new string[]
        {
            "com.ralvinia.nofatnodie.wing1",
            "com.ralvinia.nofatnodie.wing2",
            "com.ralvinia.nofatnodie.wing3",
            "com.ralvinia.nofatnodie.wing4",
            "com.ralvinia.nofatnodie.wing5"
        };
        coinSKUArray = new string[]
        {
            "com.ralvinia.nofatnodie.coin300",
            "com.ralvinia.nofatnodie.coin1000",
            "com.ralvinia.nofatnodie.coin2500"
        };
        suitSKUArray = new string[]
        {
            "com.ralvinia.nofatnodie.suit1",
            "com.ralvinia.nofatnodie.suit2",
            "com.ralvinia.nofatnodie.suit3"
        };
        // Each onClick is assigned with "=", so it replaces whatever handler the listener held
        // before.
        for (int i = 0; i < coinItems.Length; i++)
            {
                UIEventListener.Get (coinItems[i]).onClick = CoinItemClickHandler;
            }
        for (int i = 0; i < hatItems.Length; i++)
            {
                UIEventListener.Get (hatItems[i].gameObject).onClick = HatItemClickHandler;
            }

        for (int i = 0; i < wingItems.Length; i++)
            {
                UIEventListener.Get (wingItems[i].gameObject).onClick = WingItemClickHandler;
            }

        for (int i = 0; i < suitItems.Length; i++)
            {
                UIEventListener.Get (suitItems[i].gameObject).onClick = SuitItemClickHandler;
            }

        iap.Init ();
	}

	/// <summary>
	/// Paints three-state items: '0' hides both children, '1' shows only "O", and any other
	/// character shows only "E". It walks the whole string and indexes array at the same position,
	/// so array needs at least status.Length entries.
	/// </summary>
	private void InitThreeStatusItems (string status, Transform[] array)
	{
		for (int i = 0, count = status.Length; i < count; i++) {
			GameObject objOwned =  array [i].FindChild( "O").gameObject;
			GameObject objEquipped = array[i].FindChild("E").gameObject;
			char c = status[i];
			if (c == '0') {
				objOwned.SetActive (false);
				objEquipped.SetActive (false);
			} else if (c == '1') {
				objOwned.SetActive (true);
				objEquipped.SetActive (false);
			} else {
				objOwned.SetActive (false);
				objEquipped.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Two-state version: '0' hides "O" and any other character shows it. It stops at the shorter
	/// of the string and the array, so extra status digits are ignored.
	/// </summary>
	private void InitTwoStatusItems (string status, Transform[] array)
	{
		for (int i = 0, count = status.Length; i<count; i++) {
			if(i < array.Length)
			{
				GameObject objOwned =  array[i].FindChild ( "O").gameObject;
				char c = status[i];
				if (c == '0') {
					objOwned.SetActive (false);
				} else {
					objOwned.SetActive (true);
				}
			}else{
				break;
			}
		}
	}

	/// <summary>
	/// Re-reads GameData after a Set call has written to it, keeping the cached string used by
	/// GetHatItemStatus in step.
	/// </summary>
	private void RefreshHatStatus ()
	{
		allHatStatus = GameData.HatStatus;
	}

	private void RefreshWingStatus ()
	{
		allWingStatus = GameData.WingStatus;
	}

    private void RefreshSuitStatus()
    {
        allSuitStatus = GameData.SuitStatus;
    }

    private void RefreshFreeStatus()
    {
        allFreeStatus = GameData.FreeStatus;
    }
	/// <summary>
	/// Moves the equipped mark to newIndex (1-based); CurrentEquippedHat 0 means nothing is
	/// equipped, so no old hat is demoted. E.g. with hat 2 equipped and newIndex 4, hat 2 goes to
	/// status 1, hat 4 to status 2, and CurrentEquippedHat becomes 4. Picking the hat already
	/// recorded as equipped changes nothing.
	/// </summary>
	private void SwitchEquippedHat (int newIndex)
	{
		int oldIndex = GameData.CurrentEquippedHat; 
		if (oldIndex == newIndex)
		{
			return;
		}
		
		if (oldIndex != 0)
		{
			SetHatItemStatus(oldIndex, 1);
		}

		SetHatItemStatus(newIndex, 2);
		GameData.CurrentEquippedHat = newIndex;
	}
	
	/// <summary>
	/// Same rules as SwitchEquippedHat, applied to wings and CurrentEquippedWing.
	/// </summary>
	private void SwitchEquippedWing (int newIndex)
	{
		int oldIndex = GameData.CurrentEquippedWing; 
		if (oldIndex == newIndex)
		{
			return;
		}

		if (oldIndex != 0)
		{
			SetWingItemStatus(oldIndex, 1);
		}
		
		SetWingItemStatus(newIndex, 2);
		GameData.CurrentEquippedWing = newIndex;
	}

    /// <summary>
    /// The balance must cover the price; on success the coins are deducted, the menu counter
    /// refreshed, and the item granted through CoinPurchaseSuccessHandler. E.g. 450 coins and price
    /// 300 leaves 150.
    /// </summary>
    private void PurchaseItemByCoin(int price, string sku)
    {
        if (GameData.GoldCoinNumber >= price)
        {
            GameData.GoldCoinNumber -= price;
            MenuManager.RefreshCoinNum();
            CoinPurchaseSuccessHandler(sku);
        }
        else
        {
            TooltipUtils.ShowToolTips(GameString.STR_COIN_NOT_ENOUGH);
        }
    }

    /// <summary>
    /// The card and SMS handlers pass the number parsed from the product name, so the coin1000
    /// product adds 1000 coins.
    /// </summary>
    private void ObtainCoin(int coinNum)
    {
        GameData.GoldCoinNumber += coinNum;
        MenuManager.RefreshCoinNum();
        TooltipUtils.ShowToolTips(string.Format(GameString.STR_GET_SOME_COIN, coinNum));
    }

    /// <summary>
    /// Sets status 1 without checking the current status, then shows the name from STR_SKIN_NAMES,
    /// which is 0-based, hence hatIndex-1.
    /// </summary>
    private void ObtainHat(int hatIndex)
    {
        SetHatItemStatus(hatIndex, 1);
        TooltipUtils.ShowToolTips(string.Format(GameString.STR_GET_SKIN,GameString.STR_SKIN_NAMES[hatIndex-1]));
    }

    private void ObtainWing(int wingIndex)
    {
        SetWingItemStatus(wingIndex, 1);
        TooltipUtils.ShowToolTips(string.Format(GameString.STR_GET_SKIN, GameString.STR_SKIN_NAMES[wingIndex-1]));
    }

    private void ObtainSuit(int suitIndex)
    {
        // A suit grants the hat and wing two positions later: suit 1 gives hat and wing 3, and
        // suit 3 gives hat and wing 5. The tooltip uses that hat's skin name.
        int index = suitIndex + 2;
        SetSuitItemStatus(suitIndex, 1);
        // A hat or wing that is already owned keeps its status, so an equipped one stays equipped.
        if (GetHatItemStatus(index) == 0) SetHatItemStatus(index, 1);
        if (GetWingItemStatus(index) == 0) SetWingItemStatus(index, 1);
        TooltipUtils.ShowToolTips(string.Format(GameString.STR_GET_SUIT,GameString.STR_SKIN_NAMES[index-1]));
    }

    /// <summary>
    /// Opens the pay-choice dialog from the GamePay prefab under the UI camera, centered and scaled
    /// to 0.7. Callers must set currentSKU and currentFTM first, since the log reads currentFTM[2].
    /// </summary>
    private void ShowPayTooltips()
    {
        GameObject obj = Instantiate(Resources.Load("GameReadySprites/GamePay"), Vector3.zero, Quaternion.identity) as GameObject;
        Transform transUICamera = GameObject.FindWithTag("UICamera").transform;
        obj.transform.parent = transUICamera;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        //注册消费用户的选择事件
        obj.GetComponent<GamePay>().addEventListener("click", PayHandler);
        Debug.Log("Current SKU: " + currentSKU);
        Debug.Log("Fortumo SPN: " + currentFTM[2]);
    }

    /***************************************点击Item触发的回调方法*********************************************/
    private void CoinItemClickHandler(GameObject go)
    {
        Debug.Log("Purchase gold coins -------Purchase  " + go.name);
        audioMgr.BtnSoundPlay(0.2f);
        // The trailing 1-based digit becomes a 0-based index for coinSKUArray and arrayCoinInfo; a
        // name ending in "3" selects index 2. Only one character is read, so at most nine buttons
        // can be told apart.
        int index = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        currentSKU = coinSKUArray[index];
        currentFTM = new string[]{fortumoIAP.arrayCoinInfo[index,0], fortumoIAP.arrayCoinInfo[index,1],fortumoIAP.arrayCoinInfo[index,2]};
        ShowPayTooltips();
	}

	//点击皮肤购买或者装卸
	private void HatItemClickHandler (GameObject go)
	{
        Debug.Log("Purchase fat   ------Purchase  " + go.name);
		audioMgr.BtnSoundPlay (0.2f);
		// The name's last character is the 1-based hat number; GetHatItemStatus returns -1 when it
		// lies past the status string.
		int hatIndex = int.Parse (go.name.Substring (go.name.Length - 1));
		int status = GetHatItemStatus (hatIndex);
		if (status != -1) {
			//如果无法使用
			if (status == 0)
			{
				// The price label chooses the payment path: text containing "coin" means a coin
				// price, anything else a real-money item.
				string priceStr = go.GetComponentInChildren<UILabel>().text;
				if(priceStr.LastIndexOf("coin") != -1)
				{
					// Only the first three characters are parsed, so the label must start with a
					// three-digit price; "300 coin" gives 300.
					int price = int.Parse(priceStr.Substring(0,3));
					PurchaseItemByCoin(price, hatSKUArray[hatIndex - 1]);
				}else{
                    // Only hats 3 and 5 are set up for real-money payment here; other hats open no dialog.
                    if (hatIndex == 3)
                    {
                        currentFTM = new string[]{ "FORTUMO_SERVICE_ID_HAT3", "FORTUMO_APP_SECRET_HAT3", "NOFATNODIE_HAT3" };
                        currentSKU = hatSKUArray[2];
                        ShowPayTooltips();
                    }
                    else if (hatIndex == 5)
                    {
                        currentFTM = new string[] { "FORTUMO_SERVICE_ID_HAT5", "FORTUMO_APP_SECRET_HAT5", "NOFATNODIE_HAT5" };
                        currentSKU = hatSKUArray[4];
                        ShowPayTooltips();
                    }
				}
			}
			else if (status == 1)
			{
				// Status 1 is an owned, unequipped hat; SwitchEquippedHat then demotes the
				// previously equipped hat and records the new index, writing status 2 again.
				SetHatItemStatus(hatIndex, 2);
				SwitchEquippedHat(hatIndex);
                TooltipUtils.ShowToolTips(GameString.STR_SKIN_EQUIP_OK);
			}
			else 
			{
				// Clicking the equipped hat unequips it and leaves no hat recorded as equipped.
				GameData.CurrentEquippedHat = 0;
				SetHatItemStatus(hatIndex, 1);
                TooltipUtils.ShowToolTips(GameString.STR_SKIN_UNLOADED);
			}
		} else {
			Debug.LogError("purchase error, can't find hat with the index!  --SkinItemClickHandler");
		}
	}

    //点击翅膀购买或者装卸点
    private void WingItemClickHandler (GameObject go)
    {
        Debug.Log("Purchase wing   ------Purchase" + go.name);
        audioMgr.BtnSoundPlay (0.2f);
        int wingIndex = int.Parse (go.name.Substring (go.name.Length - 1));
        int status = GetWingItemStatus (wingIndex);
        if (status != -1) {
            //如果无法使用
            if (status == 0)
            {
                // Same label rule as for hats: a "coin" label means a three-digit coin price at
                // the start of the text.
                string priceStr = go.GetComponentInChildren<UILabel> ().text;
                if (priceStr.LastIndexOf("coin") != -1)
                {
                    int price = int.Parse (priceStr.Substring (0, 3));
                    PurchaseItemByCoin(price, wingSKUArray[wingIndex-1]);
                }
                else if (wingIndex == 5)
                {
                    // Apart from coin prices, only wing 5 opens the pay dialog; other wings with a
                    // non-coin label do nothing.
                    currentFTM = new string[] { "FORTUMO_SERVICE_ID_WING5", "FORTUMO_APP_SECRET_WING5", "NOFATNODIE_WING5" };
                    currentSKU = wingSKUArray[4];
                    ShowPayTooltips();
                }
            }
            //如果可使用
            else if (status == 1)
            {
                // Same equip order as for hats: status 2 first, then SwitchEquippedWing demotes
                // the old wing and records this one.
                SetWingItemStatus(wingIndex, 2);
                SwitchEquippedWing(wingIndex);
                TooltipUtils.ShowToolTips(GameString.STR_SKIN_EQUIP_OK);
            }
            //装卸
            else
            {
                GameData.CurrentEquippedWing = 0;
                SetWingItemStatus(wingIndex, 1);
                TooltipUtils.ShowToolTips(GameString.STR_SKIN_UNLOADED);
            }
        }else
        {
            Debug.LogError("purchase error, can't find wing with the index!  --SkinItemClickHandler");
        }
    }

    //点击套装购买或者装卸点
    private void SuitItemClickHandler(GameObject go)
    {
        Debug.Log("Purchase suit  -------Purchase " + go.name);
        audioMgr.BtnSoundPlay(0.2f);

		// Suits have no coin path here: status 0 always opens the pay dialog, using row id-1 of
		// fortumoIAP.arraySuitInfo and suitSKUArray.
		int id = int.Parse(go.name.Substring(go.name.Length-1));
		int status = GetSuitItemStatus(id);
		if (status != -1) {
			//如果无法使用
			if (status == 0)
			{
                currentFTM = new string[] { fortumoIAP.arraySuitInfo[id-1, 0], fortumoIAP.arraySuitInfo[id-1, 1], fortumoIAP.arraySuitInfo[id-1, 2] };
                currentSKU = suitSKUArray[id-1];
                ShowPayTooltips();
            }//如果可使用
            else{
				// Any non-zero suit status only shows the STR_SUIT_AGAIN tooltip; suits have no
				// equip step.
				TooltipUtils.ShowToolTips(GameString.STR_SUIT_AGAIN);
			}
		} else {
			Debug.LogError("purchase error, can't find suit with the index!  --SkinItemClickHandler");
		}
	}

    /// <summary>
    /// Handles only hat and wing SKUs, the items the click handlers let you buy with coins.
    /// Substring(24) drops the prefix shared by every SKU set in Start, so a SKU ending in "hat4"
    /// gives "hat4" and hatIndex 4.
    /// </summary>
    private void CoinPurchaseSuccessHandler(string SKU)
    {
        string itemName = SKU.Substring(24);
        Debug.Log("SKU: " + itemName);
        if (itemName.IndexOf("hat") != -1)
        {
            int hatIndex = int.Parse(itemName.Substring(3));
            GameAnalysis.PayHatByCoin(hatIndex);
            ObtainHat(hatIndex);
        }
        else if (itemName.IndexOf("wing") != -1)
        {
            int wingIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PayWingByCoin(wingIndex);
            ObtainWing(wingIndex);
        }
    }

    //VISA购买成功的回调
    private void VISAPurchaseSuccessHandler(string SKU)
    {
        // Same prefix removal as CoinPurchaseSuccessHandler; the remainder is tested for coin,
        // hat, wing and then suit, in that order.
        string itemName = SKU.Substring(24);
        Debug.Log("SKU: " + itemName);
        if (itemName.IndexOf("coin") != -1)
        {
            // For coin products the number after "coin" is the amount itself, so coin2500 credits
            // 2500 coins.
            int coinIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PayCoin(coinIndex);
            ObtainCoin(coinIndex);
        }
        else if (itemName.IndexOf("hat") != -1)
        {
            int hatIndex = int.Parse(itemName.Substring(3));
            GameAnalysis.PayHat(hatIndex);
            ObtainHat(hatIndex);
        }
        else if (itemName.IndexOf("wing") != -1)
        {
            int wingIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PayWing(wingIndex);
            ObtainWing(wingIndex);
        }
        else if (itemName.IndexOf("suit") != -1)
        {
            int suitIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PaySuit(suitIndex);
            ObtainSuit(suitIndex);
        }
        // Every successful card purchase sets IsAdRemoved, whatever the item; the 1 passed to
        // PurchaseEnd marks the card path, matching PurchaseStart in VISAPayHandler.
        GameData.IsAdRemoved = true;
        GameAnalysis.PurchaseEnd(itemName, 1);
    }

    //短信购买成功的回调
    private void SMSPurchaseSuccessHandler(string SPN)
    {
        Debug.Log("Product Name: " + SPN);
        // Drops an 11-character prefix; the rest must be an upper-case type name followed by
        // digits, so "HAT3" gives hat 3 and "SUIT2" gives suit 2.
        string itemName = SPN.Substring(11);
        if (itemName.IndexOf("COIN") != -1)
        {
            int coinIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PayCoin(coinIndex);
            ObtainCoin(coinIndex);
        }
        else if (itemName.IndexOf("HAT") != -1)
        {
            int hatIndex = int.Parse(itemName.Substring(3));
            GameAnalysis.PayHat(hatIndex);
            ObtainHat(hatIndex);
        }
        else if (itemName.IndexOf("WING") != -1)
        {
            int wingIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PayWing(wingIndex);
            ObtainWing(wingIndex);
        }
        else if (itemName.IndexOf("SUIT") != -1)
        {
            int suitIndex = int.Parse(itemName.Substring(4));
            GameAnalysis.PaySuit(suitIndex);
            ObtainSuit(suitIndex);
        }
        // Same ad removal as the card path; 0 marks the SMS path, matching PurchaseStart in
        // SMSPayHandler.
        GameData.IsAdRemoved = true;
        GameAnalysis.PurchaseEnd(itemName, 0);
    }

    private void PurchaseFailedHandler()
    {
        // Only records an analytics event; the pending selection was already cleared when the
        // purchase started.
        GameAnalysis.SetEvent("bug_failed", string.Empty);
    }

    //根据消费用户选择的不同，调用各个支付方式实现的方法
    private void PayHandler(CEvent e)
    {
        // The GamePay dialog sends this event after ShowPayTooltips registers it; e.data must be
        // the string "SMS" or "VISA", and any other value just logs an error.
        string type = (string)e.data;
        if (type == "SMS")
        {
            SMSPayHandler();
        }
        else if (type == "VISA")
        {
            VISAPayHandler();
        }
        else
        {
            Debug.LogError("Pay Type Not Exist! --PayHandler");
        }
    }

    private void SMSPayHandler()
    {
        // Uses the three strings stored by the last item click; both selections are cleared
        // afterwards, so a new pay choice needs a new click.
        if (currentFTM.Length == 3)
        {
            fortumoIAP.Purchase(currentFTM[0], currentFTM[1], currentFTM[2]);
        }
        else
        {
            Debug.LogError("Somethint is wrong  --- SMSPayHandler");
        }
        GameAnalysis.PurchaseStart(currentFTM[2], 0);
        currentFTM = null;
        currentSKU = string.Empty;
    }

    private void VISAPayHandler()
    {
        // currentSKU is cleared after each pay attempt, so an empty value means no item was chosen
        // since the last one.
        if (currentSKU != string.Empty)
        {
            iap.Purchase(currentSKU);
        }
        else
        {
            Debug.LogError("Somethint is wrong  --- VISAPayHandler");
        }
        GameAnalysis.PurchaseStart(currentSKU, 1);
        currentFTM = null;
        currentSKU = string.Empty;
    }

    /****************************************道具状态控制接口******************************************/
    /// <summary>
    /// 设置index为hat_index的皮肤的状态，参数大于0且不大于皮肤数量，参数表未花费的状态为0，已花费未装备的状态为1，想装备为2
    /// </summary>
    /// <param name='hat_index'>
    /// Hat_index.
    /// </param>
    /// <param name='status'>
    /// Status.
    /// </param>
    public void SetHatItemStatus (int hat_index, int status)
    {
        // Writes GameData before toggling the children, then refreshes the cache; any status other
        // than 1 or 2 hides both children, as 0 does. hat_index 2 uses hatItems[1] and position 1
        // of the string.
        int index = hat_index - 1;
        GameObject objOwned = hatItems[index].FindChild("O").gameObject;
        GameObject objEquipped = hatItems[index].FindChild("E").gameObject;
        GameData.SetHatStatus (index, status);
        if (status == 1) {
            objOwned.SetActive(true);
            objEquipped.SetActive(false);
        } else if (status == 2) {
            objOwned.SetActive(false);
            objEquipped.SetActive(true);
        } else {
            objOwned.SetActive(false);
            objEquipped.SetActive(false);
        }
        RefreshHatStatus ();
    }

    /// <summary>
    /// Same write order and display rules as SetHatItemStatus, applied to wings.
    /// </summary>
    public void SetWingItemStatus (int wing_index, int status)
    {
        int index = wing_index - 1;
        GameObject objOwned = wingItems [index].FindChild ("O").gameObject;
        GameObject objEquipped = wingItems [index].FindChild ("E").gameObject;
        GameData.SetWingStatus (index, status);
        if (status == 1)
        {
            objOwned.SetActive (true);
            objEquipped.SetActive (false);
        }
        else if (status == 2)
        {
            objOwned.SetActive (false);
            objEquipped.SetActive (true);
        }
        else
        {
            objOwned.SetActive (false);
            objEquipped.SetActive (false);
        }
        RefreshWingStatus ();
    }

    /// <summary>
    /// Suits have only the "O" child: 1 shows it and any other value hides it, after the value is
    /// written to GameData; the cache is refreshed last.
    /// </summary>
    public void SetSuitItemStatus (int suit_index, int status)
    {
        int index = suit_index - 1;
        GameObject objOwned = suitItems [index].FindChild ("O").gameObject;
        GameData.SetSuitStatus (index, status);
        if (status == 1)
        {
            objOwned.SetActive (true);
        }
        else
        {
            objOwned.SetActive (false);
        }
        RefreshSuitStatus ();
    }

    /// <summary>
    /// Reads one digit from the cached string; hat 3 reads character 2, so "01200" gives 2. An
    /// index past the string logs an error and returns -1, which the click handlers treat as an
    /// unknown item.
    /// </summary>
    public int GetHatItemStatus (int hat_index)
    {
        int index = hat_index - 1;
        if (index < allHatStatus.Length)
        {
            return int.Parse (allHatStatus[index].ToString ());
        }else
        {
            Debug.LogError("fat index error!  -- GetHatItemStatus");
            return -1;
        }
    }

    /// <summary>
    /// Same 1-based lookup and -1 result as GetHatItemStatus, over the wing string.
    /// </summary>
    public int GetWingItemStatus (int wing_index)
    {
        int index = wing_index - 1;
        if (index < allWingStatus.Length)
        {
            return int.Parse (allWingStatus [index].ToString ());
        }else
        {
            Debug.LogError("wing index error!  -- GetWingItemStatus");
            return -1;
        }
    }

    public int GetSuitItemStatus (int suit_index)
    {
        int index = suit_index - 1;
        if (index < allSuitStatus.Length)
        {
            return int.Parse (allSuitStatus [index].ToString ());
        }else
        {
            Debug.LogError("suit index error!  -- GetWingItemStatus");
            return -1;
        }
    }
	
    /// <summary>
    /// Same write-then-refresh order as SetSuitItemStatus for free items: 1 shows "O", anything
    /// else hides it.
    /// </summary>
    public void SetFreeItemStatus (int free_index, int status)
    {
        int index = free_index - 1;
        GameObject objOwned = freeItems [index].FindChild ("O").gameObject;
        GameData.SetFreeStatus (index, status);
        if (status == 1)
        {
            objOwned.SetActive (true);
        }
        else
        {
            objOwned.SetActive (false);
        }
        RefreshFreeStatus ();
    }
    
    /// <summary>
    /// Same lookup and -1 result as the other Get methods, over the free-item string.
    /// </summary>
    public int GetFreeItemStatus (int free_index)
    {
        int index = free_index - 1;
        if (index < allFreeStatus.Length)
        {
            return int.Parse (allFreeStatus [index].ToString ());
        }else
        {
            Debug.LogError("free index error!   --GetFreeItemStatus");
            return -1;
        }
    }
}
