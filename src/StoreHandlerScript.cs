/*
 * Runs the store screen. Cash and grenade counts are kept in PlayerPrefs and mirrored in cashText
 * and gernadeText. Double health and three grenades are bought with game cash here. Rewarded
 * videos add 200 cash or one grenade, and which reward is chosen by the forCash and forGernade
 * flags set before the video plays. Real-money packs go through PELDERIXInAppPurchases with this
 * object as the callback, and PurchaseSuccessful maps each SKU index to its reward.
 * CheckOtherStuff disables the buttons for things already owned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using System;

public class StoreHandlerScript : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{
    /// <summary>
    /// When true, the buy and video buttons grant their rewards at once, skipping both the store
    /// and the ads.
    /// </summary>
    public bool testing;

    /// <summary>
    /// Set in the inspector and checked against the current cash before anything is deducted.
    /// </summary>
    public int priceOfHealth;
    public int priceOfGernades;



    public GameObject DoubleHealthBtn;
    public Text WarningText;
    public GameObject TextDialogue;
    public Text cashText;
    public Text gernadeText;
    /// <summary>
    /// Set by the two video buttons before the ad plays, each clearing the other, so that
    /// RewardedVideoComplete grants only the reward that was asked for.
    /// </summary>
    public bool forCash;
    public bool forGernade;

    public Button unlockAllLevels;
    public Button unlockAllWeapons;
    public Button unlockEverything;
    public Button removeAds;
    public Menus_Script_Handler menuScript;

    private void OnEnable()
    {
        Debug.Log("----------------->StoreHandlerScript");
        // A stored healthFactor of 2 means double health was already bought, so its button is
        // hidden.
        if (PlayerPrefs.GetInt(MyGameConstants.healthFactor, 1) == 2)
        {
            DoubleHealthBtn.SetActive(false);
        }
        cashText.text = MyGameConstants.getCash().ToString();
        gernadeText.text = PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity, 0).ToString();
        CheckOtherStuff();
    }

    void CheckOtherStuff()
    {
        // The levels button stays active until the unlocked-level pref equals the number of levels
        // in menuScript.
        unlockAllLevels.interactable = !(PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1) == menuScript.level.Length);
        unlockAllWeapons.interactable = !(menuScript.WeaponSelection.GetComponent<WeaponSelectionScript>().areAllWeaponsUnlocked());
        Debug.Log("AreWeaponsUnlocked: " + (!menuScript.WeaponSelection.GetComponent<WeaponSelectionScript>().areAllWeaponsUnlocked() + ""));
        removeAds.interactable = !(PlayerPrefs.GetInt("RemoveAds", 0) == 1);
        // Unlock everything stays buyable while any one of the three things it covers is still
        // missing.
        unlockEverything.interactable = (unlockAllLevels.interactable || unlockAllWeapons.interactable || removeAds.interactable);

    }

    void Disable()
    {

        WarningText.gameObject.SetActive(false);

    }
    /// <summary>
    /// pack is shifted by one into SKUS, so pack 1 requests SKUS[2], which PurchaseSuccessful
    /// answers with 7500 cash.
    /// </summary>
    public void BuyButtonClicked(int pack)
    {
        Debug.Log("StoreHandlerScript-----BuyButtonClicked  = " + pack);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (!testing)
        {
            PELDERIXInAppPurchases.PurchaseItem(PELDERIXInAppPurchases.instance.SKUS[pack + 1].ID, this);
        }

        else
        {
            // In testing mode the grant is 500 cash per pack number; for example, pack 3 adds
            // 1500.
            CustomAnalytics.logDesignEvent("Buying 500 Cash");
            MyGameConstants.AddCash(500 * pack);
            cashText.text = MyGameConstants.getCash().ToString();
        }

    }

    public void WatchVideoClickedForCash()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        forCash = true;
        forGernade = false;
        if (testing == false)
        {
            AdsUtility.showRewardedVideo(this);
        }
        else
        {
            Add200Cash();
        }
    }

    public void WatchVideoClickedForGernades()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        forCash = false;
        forGernade = true;
        if (testing == false)
        {
            AdsUtility.showRewardedVideo(this);
        }
        else
        {
            Add1Gernades();
        }
    }
    public void DoubleHealth()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Only an affordable purchase changes prefs and cash. In both cases WarningText is filled
        // and the dialogue is opened below.
        if (MyGameConstants.getCash() >= priceOfHealth)
        {
            // healthFactor 2 stores the purchase, and OnEnable reads it later to keep the button
            // hidden.
            PlayerPrefs.SetInt(MyGameConstants.healthFactor, 2);
            MyGameConstants.SetCash(MyGameConstants.getCash() - priceOfHealth);
            WarningText.text = "You have successfully bought Double health for Cash: " + priceOfHealth;
            DoubleHealthBtn.SetActive(false);
        }
        else
        {
            WarningText.text = "Dont have Enough Cash: " + priceOfHealth;
        }
        WarningDialogue(true);
        cashText.text = MyGameConstants.getCash().ToString();
    }

    public void Buy3Gernades()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (MyGameConstants.getCash() >= priceOfGernades)
        {
            // Adds three to the stored count; for example, 4 grenades become 7, and cash drops by
            // priceOfGernades.
            PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity, PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity, 0) + 3);
            MyGameConstants.SetCash(MyGameConstants.getCash() - priceOfGernades);
            WarningText.text = "You have successfully bought 3 Gernades for Cash: " + priceOfGernades;
        }
        else
        {
            WarningText.text = "Dont have Enough Cash: " + priceOfGernades;
        }
        WarningDialogue(true);
        gernadeText.text = PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity, 0).ToString();
        cashText.text = MyGameConstants.getCash().ToString();
    }

    /// <summary>
    /// Called back for the rewarded video that was requested with this object as the listener. It
    /// reads the flags set by whichever video button was pressed last.
    /// </summary>
    public void RewardedVideoComplete()
    {
        if (forCash)
        {
            Add200Cash();
        }
        if (forGernade)
        {
            Add1Gernades();
        }
    }
    void Add1Gernades()
    {
        // The count is read again after writing so the label shows the stored value.
        PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity, PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity, 0) + 1);
        gernadeText.text = PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity, 0).ToString();

    }

    void Add200Cash()
    {
        MyGameConstants.AddCash(200);
        cashText.text = MyGameConstants.getCash().ToString();
    }

    public void WarningDialogue(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        TextDialogue.SetActive(show);
    }


    // Handle In apps here
    public void PurchaseSuccessful(string Id)
    {
        // Indices 0 to 6 map to remove ads, all levels, the three cash packs, all weapons and the
        // full bundle. CheckOtherStuff runs after each unlock so the buttons reflect what is now
        // owned.
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");
            AdsUtility.removeAds();
            menuScript.RemoveAdsButton.SetActive(false);
            CheckOtherStuff();
        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All Levels In Apps Purchased Successfully");
            // Writing the level count as the unlocked level opens every level, and the level
            // selection is then rebuilt to show it.
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, menuScript.level.Length);
            menuScript.level_selection_initaliztion();
            CheckOtherStuff();

        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
        {
            CustomAnalytics.logDesignEvent("Buying 7500 Cash");
            MyGameConstants.AddCash(7500);
            cashText.text = MyGameConstants.getCash().ToString();

        }
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))
        {
            CustomAnalytics.logDesignEvent("Buying 17500 Cash");
            MyGameConstants.AddCash(17500);
            cashText.text = MyGameConstants.getCash().ToString();

        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[4].ID))
        {
            CustomAnalytics.logDesignEvent("Buying 37500 Cash");
            MyGameConstants.AddCash(37500);
            cashText.text = MyGameConstants.getCash().ToString();

        }

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[5].ID))
        {
            CustomAnalytics.logDesignEvent("UnlockAllWeapons");
            Debug.Log("UnlockAllWeapons");
            menuScript.WeaponSelection.GetComponent<WeaponSelectionScript>().UnlockAllWeapons();
            CheckOtherStuff();
        }

        // The bundle repeats the remove-ads, all-levels and all-weapons steps in a single
        // purchase.
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[6].ID))
        {
            CustomAnalytics.logDesignEvent("Buying unlockEverything");
            AdsUtility.removeAds();
            menuScript.RemoveAdsButton.SetActive(false);

            PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, menuScript.level.Length);
            menuScript.level_selection_initaliztion();

            menuScript.WeaponSelection.GetComponent<WeaponSelectionScript>().UnlockAllWeapons();
            CheckOtherStuff();
        }

    }

    //called when purchase failed
    public void PurchaseFailed(string Id)
    {
        // A failed purchase is only logged; no prefs, cash or buttons change.
        if (PELDERIXInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Buy 7500 Cash Cancelled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Buy 175000 Cash Cancelled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[4].ID.Equals(Id))
        {
            Debug.Log("######################## Buy 37500 Cash Cancelled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## Buy UnlockAllWeapons Cancelled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[6].ID.Equals(Id))
        {
            Debug.Log("######################## Buy UnlockEverything Cancelled ###########################");
        }

    }







    void Start()
    {
		Debug.Log("StoreHandlerScript  base--------------->"+name);
	}

	//获取父物体的所有子物体（使用递归函数）
	private void OnShowChild(Transform parent)
	{
		// Walks every descendant depth first, logging each child's name together with its parent's
		// name before recursing into it.
		for (int i = 0; i < parent.childCount; i++)
		{
			Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
		}
	}


	private void OnShowText(Transform parent)
	{
		// GetComponentsInChildren also returns a Text on parent itself. Each one is logged with
		// its parent's name, its own name and its text.
		Text[] childs = parent.GetComponentsInChildren<Text>();
		for (int j = 0; j < childs.Length; j++)
		{
			Debug.Log("字体父对象的名字是：" + childs[j].transform.parent.name + "字体的名字是："+ childs[j].transform.name+"字体是"+ childs[j].text);
		}
	}

}
