/*
 * Drives the main menu scene: it routes between the main menu, character selection, level
 * selection, settings and about dialogs, and an energy-and-coins economy, with all progress kept
 * in PlayerPrefs. Unity lifecycle methods set up the UI. Awake loads energy and trims buttons,
 * Start plays music, may return straight to a selection screen and hides a fixed set of hierarchy
 * objects, and LateUpdate maps Escape to an exit ad or a back step. Level buttons unlock by hiding
 * their first child, and PlayLevel reads that same child to decide whether a level may load.
 * Purchases and rewarded videos report back through the PurchaseSuccessful, PurchaseFailed and
 * RewardedVideoComplete callbacks, which write PlayerPrefs and then refresh the affected screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DG.Tweening;

/// <summary>
/// Passes itself to the purchase and rewarded-video helpers as the listener, so their results
/// return through the callbacks further down in this class.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour,IGSSInAppPurchases , RewardedVideoListenrer
{

	[Header("######### Main Menu Screen Stuff #########")]
	public GameObject PlayButton;

	public GameObject loadingScreenObject;

	public GameObject main_menu_screen;

	public GameObject level_selectionHalloween;

	public GameObject level_selection;

	public GameObject unlockAllButton;
    public GameObject unlockAllButtonHalloween;

    public GameObject RemoveAdsButton;
    public GameObject rewardedAdsButtonHalloween;

    public GameObject restore;

	public GameObject rewardedAdsButton;

	public GameObject privacyButton;

	public GameObject inAppSheet;

    public GameObject WeaponSelection;




    [Header("######### About Us Screen Stuff #########")]
	public GameObject aboutUs_Dialoug;

	public GameObject aboutUsButton;


	public string aboutUs_text;

	public Text aboutUs_Text_UI;


	public GameObject[] aboutUsDialoug_InteractiveButtons;



	[Header("######### Settings Screen Stuff #########")]
	public GameObject settings_Dialoug;

	public Image lowButton;

	public Image mediumButton;

	public Image highButton;


	public Sprite lowButton_ON;

	public Sprite mediumButton_ON;

	public Sprite highButton_ON;


	public Sprite lowButton_OFF;

	public Sprite mediumButton_OFF;

	public Sprite highButton_OFF;

	public string fb_Link;

	public string youTube_Link;

	public string gPlus_Link;
    public string twitterLink;

    [Header("######### Level Selection Screen Stuff #########")]
	public GameObject[] level;
    [Header("######### Level Selection Halloween Screen Stuff #########")]
    public GameObject[] levelHalloween;

	/// <summary>
	/// Holds the unlocked-level count last read by levelCheck for whichever mode was active at that
	/// call.
	/// </summary>
	public int playerPrefUnlockValue;




	[Header("######### Other Important Variables Stuff #########")]
	public bool inLevelSelection;
    public bool inLevelSelectionHalloween;
    public Slider volumeSilder_ref;
	public Slider musicSilder_ref;
	public bool showSocialMediaButtons;
	public string currentPrivacyLink;

	[Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
	public bool clearData;
	public GameObject robotSelection;

    public GameObject GameStoryObject;
    public GameObject GameStoryObjectHorror;

    public GameObject robotSelectionHaloloween;
    public int[] LevelCompleteReward;
    public GameObject UnlockEveryThingDialogue;
    public GameObject unlockAllCharsDialogue;
    public GameObject unlockAllCharsDialogueHalloween;
    public GameObject unlockalllevelsHalloweenDialogue;

    public Image EnergyFiller;
    /// <summary>
    /// Energy as a bar count from 0 to 6, kept as a float so that dividing by 6 for the fill image
    /// gives a fraction and not integer division.
    /// </summary>
    public float ImageFillerAmount;
    public GameObject EnergyFillerDialogue;
    public GameObject GetsomeCoins;
    public GameObject EnergyFull;
    public GameObject EnergyFilledPopup;

    public Text TotalCoinsText;
    int TotalCoins;
    public GameObject Env;

    public GameObject ModeUnlockText;
    public GameObject LockImageMode;

    /// <summary>
    /// Set in Awake to the most recent instance, so other scripts can reach this handler without a
    /// scene reference.
    /// </summary>
    public static Menus_Script_Handler msh;


    /// <summary>
    /// Set together by showRewardedAd as opposites, so RewardedVideoComplete rewards exactly one
    /// thing for each finished video.
    /// </summary>
    bool isunlockLevel;
    bool isGetEnergy;

    /// <summary>
    /// Runs before Start, so the static instance, energy bar and Remove Ads button are ready before
    /// any other object's Start uses them.
    /// </summary>
    void Awake()
    {
        // Resets the time scale in case the scene was loaded while gameplay was paused with a time
        // scale of zero.
        Time.timeScale = 1;
		msh = this;
		aboutUs_Text_UI.text = aboutUs_text;
        if (!showSocialMediaButtons)
        {
            for (int i = 0; i < aboutUsDialoug_InteractiveButtons.Length; i++)
            {
                aboutUsDialoug_InteractiveButtons[i].SetActive(false);
            }
        }
        // The Remove Ads button appears only while ads have not been removed.
        RemoveAdsButton.SetActive(!AdsUtility.areAdsRemoved());
        // A flag of 1 left in EnergyGetter opens the energy dialog once on arrival; it is cleared
        // right away so the next load of this scene does not open it again.
        if (PlayerPrefs.GetInt(MyGameConstants.EnergyGetter, 0) == 1)
        {
            EnergyFillerDialogue.SetActive(true);
            PlayerPrefs.SetInt(MyGameConstants.EnergyGetter, 0);
        }
        CheckEnergy();
        Env.SetActive(true);

        // Moves the Settings button 100 units right of its authored spot. The path is looked up
        // under the Play button's parent, so renaming it makes Find return null and this line
        // throw.
        PlayButton.transform.parent.Find("Settings_Button").localPosition += new Vector3(100, 0, 0);

    }
    /// <summary>
    /// Loads the stored energy into ImageFillerAmount and the fill image. The energy purchase
    /// methods call it after each change so the bar matches PlayerPrefs.
    /// </summary>
    public void CheckEnergy()
    {
        // The very first visit grants a full 6 bars and sets FirstTimeMM, so this branch runs only
        // once per install.
        if(PlayerPrefs.GetInt(MyGameConstants.FirstTimeMM, 0) == 0)
        {
            PlayerPrefs.SetInt(MyGameConstants.FirstTimeMM, 1);
            ImageFillerAmount = 6;
            PlayerPrefs.SetInt(MyGameConstants.EnergyBars, (int)ImageFillerAmount);
            // The bar fill is the count divided by 6: for example, 6 bars give 1.0 and 3 bars give
            // 0.5.
            EnergyFiller.fillAmount = ImageFillerAmount / 6;
            Debug.Log("ImageFillerAmount =" + ImageFillerAmount);
        }
        else
        {
            // A missing EnergyBars key reads as 0, giving an empty bar.
            ImageFillerAmount = PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0);
            EnergyFiller.fillAmount = ImageFillerAmount / 6;
            Debug.Log("ImageFillerAmount =" + ImageFillerAmount);
        }
    }
    /// <summary>
    /// Shows the XP pref as the coin total, so coin balance and XP are one value here.
    /// </summary>
    public void UpdateMMCoins()
    {
        TotalCoins = PlayerPrefs.GetInt(MyGameConstants.XP, 0);
        TotalCoinsText.text = TotalCoins.ToString();
    }

    public void privacyButton_Click()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}
		
		
		
		Application.OpenURL (currentPrivacyLink);
	}






	// Use this for initialization
	void Start () {

		// Start reads SoundManager_Script._instance with no null check, unlike the button
		// handlers, so the sound manager needs to exist before this runs.
		SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.mmSound);

		// The loading overlay covers whatever Start does next and hides itself after five seconds.
		StartCoroutine (loadScreenDisplay ());
        // GetString returns an empty string for a missing key, so Equals needs no null guard. When
        // the flag is "Yes", the menu skips the main screen and reopens the selection screen for
        // the current mode.
        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
        {

            // A characterSelection flag of 1 returns to character selection and is then cleared.
            // Without that flag, playButton goes straight to level selection.
            if (MyGameConstants.HalloweenMode)
            {
                if (PlayerPrefs.GetInt(MyGameConstants.characterSelectionHalloween, 0) == 1)
                {
                    playButton_newHalloween();
                    unlockAllCharsDialogueHalloween.SetActive(false);
                    PlayerPrefs.SetInt(MyGameConstants.characterSelectionHalloween, 0);

                }else
                {
                    playButton();
                }
            }
            else
            {
                if (PlayerPrefs.GetInt(MyGameConstants.characterSelection, 0) == 1)
                {
                    playButton_new();
                    unlockAllCharsDialogue.SetActive(false);
                    PlayerPrefs.SetInt(MyGameConstants.characterSelection, 0);


                }
                else
                {
                    playButton();
                }
            }
        }

        // The level selection lock image is hidden once the normal unlock count goes past 5;
        // HalloweenModeUnlockChecker applies the same threshold of 5.
        if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1) > 5)
            LockImageMode.SetActive(false);

        Debug.Log("查找ScrollRect0");

        // A scale of zero hides these buttons while keeping them active and in the layout. Each
        // path must match the scene hierarchy exactly, or Find returns null and Start stops with
        // an exception.
        settings_Dialoug.transform.Find("Dialoug/Other Buttons/Rate Us").localScale = Vector2.zero;
        settings_Dialoug.transform.Find("Dialoug/Other Buttons/Remove_Ads").localScale = Vector2.zero;
        settings_Dialoug.transform.Find("Dialoug/Other Buttons/Privacy_Policy").localScale = Vector2.zero;
        EnergyFillerDialogue.transform.Find("BG/Dialogue/WatchVideo").localScale = Vector2.zero;
        settings_Dialoug.transform.parent.Find("Main Menu/MM_Buttons/More Apps").localScale = Vector2.zero;

        // Centres the sound settings block on the x midpoint between its old spot and the Rate Us
        // button: with x values of 0 and 200, it moves to 100.
        Vector3 pos1 = settings_Dialoug.transform.Find("Dialoug/Other Buttons/Rate Us").localPosition;
        Vector3 pos2 = settings_Dialoug.transform.Find("Dialoug/Sounds Settings").localPosition;
        // Only x changes; y and z keep the block's own values.
        settings_Dialoug.transform.Find("Dialoug/Sounds Settings").localPosition = new Vector3((pos1.x + pos2.x) / 2, pos2.y, pos2.z);

        //Store_Dialoug
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/1200").localPosition= settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Double damage").localPosition;
        // The "1200" card was moved just above onto the Double damage card's slot, and the
        // remaining cards are hidden, leaving only that coin card visible in the store.
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/God Mode").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Double damage").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Unlock All Levels").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Unlock All Levels Halloween").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Remove Ads").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Unlock All Chars").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Unlock All Chars Halloween").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/Unlock Everything ").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/2500").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/3700").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/5300").gameObject.SetActive(false);
        settings_Dialoug.transform.parent.Find("Store/Dialogue/Cards/6500").gameObject.SetActive(false);
        // With one card left, scrolling is switched off so the card stays in place.
        settings_Dialoug.transform.parent.Find("Store/Dialogue").GetComponent<ScrollRect>().enabled = false;

        Debug.Log("查找ScrollRect");
        // Only writes to the log: it walks the whole Store subtree and prints the name of each
        // child that has a ScrollRect.
        OnFindScrollRect(settings_Dialoug.transform.parent.Find("Store"));
    }

    /// <summary>
    /// Call this before showing the video: true rewards one extra level and false rewards energy.
    /// The choice is held in the two flags until the ad reports completion.
    /// </summary>
    public void showRewardedAd(bool UnlockLevel)
    {
        isunlockLevel = UnlockLevel;
        isGetEnergy = !UnlockLevel;
        AdsUtility.showRewardedVideo(this);
    }

    /// <summary>
    /// Callback from the ad helper after a full view. It checks the flags set by showRewardedAd for
    /// the current mode: one more level unlocked, or two energy bars.
    /// </summary>
    public void RewardedVideoComplete()
    {
        if (isunlockLevel)
        {
            if (MyGameConstants.HalloweenMode)
            {
                PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPrefHalloween, PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPrefHalloween, 1) + 1);
                CustomAnalytics.logDesignEvent("User Unlocked Level No " + PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPrefHalloween, 1) + " from Rewarded Ad");
                // Once the stored count reaches the number of level buttons, both unlock options
                // are hidden. A count of 1 becomes 2 before this check, so with 10 levels the
                // buttons stay until the count is 10.
                if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPrefHalloween) >= levelHalloween.Length)
                {
                    unlockAllButtonHalloween.SetActive(false);
                    rewardedAdsButtonHalloween.SetActive(false);
                }
                // levelCheck then hides the lock on each level up to the new count.
                levelCheck();
            }
            else
            {
                PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1) + 1);
                CustomAnalytics.logDesignEvent("User Unlocked Level No " + PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1) + " from Rewarded Ad");
                if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref) >= level.Length)
                {
                    unlockAllButton.SetActive(false);
                    rewardedAdsButton.SetActive(false);
                }
                levelCheck();
            }
        }
        else if (isGetEnergy)
        {
            VideotoGet2EnergyBars();
        }
    }
    /// <summary>
    /// Shows the loading overlay for a fixed five seconds, no matter how long loading actually
    /// takes.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
		loadingScreenObject.SetActive (true);

		yield return new WaitForSeconds (5f);

		loadingScreenObject.SetActive (false);
	}

    // Update is called once per frame
    void LateUpdate()
    {


        // LateUpdate checks after every Update for that frame. On the main menu, Escape shows the
        // exit ad. On either level selection screen, Escape acts like the back button.
        if (!inLevelSelection && !inLevelSelectionHalloween)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {

                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                AdsUtility.showExitAd();
            }

        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }
      
    }
    /// <summary>
    /// Shows the locked-mode text while the normal unlock count is 5 or less. It does nothing when
    /// the count is above 5.
    /// </summary>
    public void HalloweenModeUnlockChecker()
    {
        if(PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1) <= 5)
        {
           ModeUnlockText.SetActive(true);
        }
    }

	/// <summary>
	/// Plays a click when the sound manager exists, then shows or hides the about dialog as asked.
	/// The settings dialog method below works the same way.
	/// </summary>
	public void aboutUsDialoug(bool show)
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		if (show) {
			aboutUs_Dialoug.SetActive (true);
		} else if (!show) {
			aboutUs_Dialoug.SetActive (false);
		}
	}

	public void settingsDialoug(bool show)
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		if (show) {
			settings_Dialoug.SetActive (true);
		} else if (!show) {
			settings_Dialoug.SetActive (false);
		}
	}


	#region Main_Menu_Screen_Stuff


	public void rateUSButton()
	{
        Debug.Log("----------------->Menus_Script_Handler_____rateUSButton");
        if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		CustomAnalytics.logDesignEvent ("User Rated from Main Menu Button");

		AdsUtility.openRateApp ();

	}
    public void moreAppsButton()
    {
        Debug.Log("----------------->Menus_Script_Handler_____moreAppsButton");
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

    }

    public void visitFacebook()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		Application.OpenURL (fb_Link);
	}

	public void visitYoutube()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		Application.OpenURL (youTube_Link);
	}

	public void visitTwitter()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		Application.OpenURL (twitterLink);
	}


    public void visitGooglePlus()
	{

		Application.OpenURL (gPlus_Link);
	}


    #endregion





    #region Utility_Functions

    /// <summary>
    /// Goes straight from the main menu to level selection. It closes both character selection
    /// screens and the main menu, then hands off to GameStoryPlayed.
    /// </summary>
    public void playButton()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}
        robotSelection.SetActive(false);
        robotSelectionHaloloween.SetActive(false); 
        main_menu_screen.SetActive(false);

        // Runs as a coroutine because the story screen stays up for a timed wait before level
        // selection opens.
        StartCoroutine(GameStoryPlayed());

	}
    /// <summary>
    /// Prints each story label to the log first. Then, only on the first run per mode, it shows
    /// that mode's story for one second and sets its first-time flag. After 0.1 seconds more it
    /// opens the matching level selection screen.
    /// </summary>
    public IEnumerator GameStoryPlayed()
    {
        foreach (Text label in GameStoryObjectHorror.GetComponentsInChildren<Text>())
        {
            Debug.Log("beijinggushi  111 = " + label.text);
        }
        foreach (Text label in GameStoryObject.GetComponentsInChildren<Text>())
        {
            Debug.Log("beijinggushi  222 = " + label.text);
        }
        if (MyGameConstants.HalloweenMode)
        {
            // The first-time flag is set only after the wait, so if the scene unloads during that
            // second the story shows again next time.
            if (PlayerPrefs.GetInt(MyGameConstants.isFirstTimeHorror,0) == 0)
            {
                GameStoryObjectHorror.SetActive(true);
                yield return new WaitForSeconds(1f);
                PlayerPrefs.SetInt(MyGameConstants.isFirstTimeHorror, 1);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(MyGameConstants.isFirstTime, 0) == 0)
            {
                GameStoryObject.SetActive(true);
                yield return new WaitForSeconds(1f);
                PlayerPrefs.SetInt(MyGameConstants.isFirstTime, 1);
            }
        }
        // This short pause runs on every call, including when the story is skipped.
        yield return new WaitForSeconds(0.1f);
        if (MyGameConstants.HalloweenMode)
        {
            Debug.LogError("hls");
            level_selectionHalloween.SetActive(true);
            // The Unlock All and Watch Video buttons on this screen are hidden by path each time
            // it opens, on top of the level-count check in level_selection_initaliztion.
            level_selectionHalloween.transform.Find("Unlock All").gameObject.SetActive(false);
            level_selectionHalloween.transform.Find("Watch Vid to Unlock").gameObject.SetActive(false);
            inLevelSelectionHalloween = true;
            level_selection_initaliztion();
        }
        else
        {
            Debug.LogError("cls");
            level_selection.SetActive(true);
            level_selection.transform.Find("Unlock All").gameObject.SetActive(false);

            level_selection.transform.Find("Watch Vid to Unlock").gameObject.SetActive(false);
            inLevelSelection = true;
            level_selection_initaliztion();
        }
    }
	/// <summary>
	/// Sets the game to the normal mode and opens its character selection.
	/// RobotSelectionHandler.rsh must already be set, or the last call throws.
	/// </summary>
	public void playButton_new()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        MyGameConstants.HalloweenMode = false;
        main_menu_screen.SetActive(false);
        robotSelection.SetActive(true);
        robotSelectionHaloloween.SetActive(false);
        RobotSelectionHandler.rsh.OntoSpecificCharacter();

    }
    /// <summary>
    /// Halloween version of playButton_new: it sets HalloweenMode, opens the Halloween character
    /// screen and hides that screen's Watch Video and Unlock All buttons.
    /// </summary>
    public void playButton_newHalloween()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        MyGameConstants.HalloweenMode = true;
        main_menu_screen.SetActive(false);
        robotSelection.SetActive(false);
        robotSelectionHaloloween.SetActive(true);
        // These paths are relative to the Halloween robot selection object and must match its
        // children.
        robotSelectionHaloloween.transform.Find("Bg/WatchVideo").gameObject.SetActive(false);
        robotSelectionHaloloween.transform.Find("Bg/UnlockAll").gameObject.SetActive(false);
        CharacterHalloweenSel.chs.OntoSpecificCharacter();

    }

    /// <summary>
    /// Maps the three buttons to quality levels: 1 to level 1, 2 to level 3 and 3 to level 5. Any
    /// other value only plays the click sound and changes nothing.
    /// </summary>
    public void changeQuality_Settings(int quality)
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		// Each case turns vSync off, sets anti-aliasing (none for low and medium, 2x for high) and
		// lights only the chosen button's sprite.
		switch (quality) {
		case 1:
			// Passing false as applyExpensiveChanges tells Unity not to apply expensive changes
			// such as anti-aliasing while switching quality levels.
			QualitySettings.SetQualityLevel (1,false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;
			lowButton.sprite = lowButton_ON;
			mediumButton.sprite = mediumButton_OFF;
			highButton.sprite = highButton_OFF;
			break;
		case 2:
			QualitySettings.SetQualityLevel(3,false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;
			lowButton.sprite = lowButton_OFF;
			mediumButton.sprite = mediumButton_ON;
			highButton.sprite = highButton_OFF;
			break;
		case 3:
			QualitySettings.SetQualityLevel(5,false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 2;
			lowButton.sprite = lowButton_OFF;
			mediumButton.sprite = mediumButton_OFF;
			highButton.sprite = highButton_ON;
			break;
		}
	}
    #endregion



    #region InApps_Funtions
   
    /// <summary>
    /// Starts a restore of past purchases, passing this object as the listener. Restored items
    /// arrive through PurchaseSuccessful like new purchases.
    /// </summary>
    public void RestoreButtonClick()
    {
        Debug.Log("Menus_Script_Handler----RestoreButtonClick");
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        PELDERIXInAppPurchases.restorePurchases(this);
    }

	#endregion























	#region Level_Selection_Screen_Stuff


	/// <summary>
	/// Sets up the level selection screen for the current mode. It resets the time scale, hides the
	/// unlock options once every level is unlocked, logs an analytics event and refreshes the level
	/// locks.
	/// </summary>
	public void level_selection_initaliztion()
	{
        Time.timeScale = 1;
        if (MyGameConstants.HalloweenMode)
        {
            #region INAPPCHECKER

            // A missing key reads as 0 here, but levelCheck uses a default of 1. So with no saved
            // value, this check sees 0 while the locks treat level 1 as open.
            if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPrefHalloween) >= levelHalloween.Length)
            {
                unlockAllButtonHalloween.SetActive(false);
                rewardedAdsButtonHalloween.SetActive(false);

            }

        #endregion
        
            CustomAnalytics.logDesignEvent("Showing Halloween Level Selection Screen");
            levelCheck();
        }
        else
        {
            #region INAPPCHECKER

            if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref) >= level.Length)
            {
                unlockAllButton.SetActive(false);
                rewardedAdsButton.SetActive(false);

            }

        #endregion
        
            CustomAnalytics.logDesignEvent("Showing Level Selection Screen");
            levelCheck();
        }
		
	}

    /// <summary>
    /// Hides the lock child of each unlocked level button, for the mode in HalloweenMode. For
    /// example, a stored count of 3 opens buttons 0, 1 and 2, which are levels 1 to 3.
    /// </summary>
    public void levelCheck()
    {
        if (MyGameConstants.HalloweenMode)
        {
            playerPrefUnlockValue = PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPrefHalloween, 1);
            // Only while this screen is active in the hierarchy: an even unlock count, such as 2
            // or 4, hides the unlock-all dialog, and an odd count leaves it as it is.
            if(level_selectionHalloween.activeInHierarchy)
                if (playerPrefUnlockValue % 2 == 0)
                    unlockalllevelsHalloweenDialogue.SetActive(false);



            // The loop only hides locks and never shows them again, so a count that drops does not
            // re-lock levels until the buttons are rebuilt.
            for (int i = 0; i < playerPrefUnlockValue; i++)
            {

                levelHalloween[i].transform.GetChild(0).gameObject.SetActive(false);

            }

        }
        else
        {
            playerPrefUnlockValue = PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1);
            if (level_selection.activeInHierarchy)
                if (playerPrefUnlockValue % 2 == 0)
                    UnlockEveryThingDialogue.SetActive(false);


            for (int i = 0; i < playerPrefUnlockValue; i++)
            {

                level[i].transform.GetChild(0).gameObject.SetActive(false);

            }

        }
        
    }
	/// <summary>
	/// Loads the chosen normal-mode level. levelNumber starts at 1 and maps to level[levelNumber -
	/// 1].
	/// </summary>
	public void PlayLevel(int levelNumber)
	{
        
        // Needs at least 2 energy bars. With fewer, the energy dialog opens instead; this method
        // reads the bar count but does not change it.
        if (PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) >= 2)
        {
            // A level counts as unlocked when its first child, the lock that levelCheck hides, is
            // inactive. Clicking a locked level does nothing at all, not even the click sound.
            if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
            {

                if (SoundManager_Script._instance != null)
                {
                    SoundManager_Script._instance.buttonClickSound();
                }



                loadingScreenObject.SetActive(true);

                // The chosen level number is stored before the scene loads, so the gameplay scene
                // can read which level to start.
                PlayerPrefs.SetInt(MyGameConstants.currentLevelPref, levelNumber);

                SceneManager.LoadScene("GamePlay");

                // LoadScene takes effect at the end of this frame, so this ad call still runs
                // before the menu unloads.
                AdsUtility.showAd(false);

            }
        }else
        {
            EnergyFillerDialogue.SetActive(true);
        }
    }
    /// <summary>
    /// Halloween version of PlayLevel. It uses the levelHalloween buttons, stores the Halloween
    /// current-level key and loads the Halloween gameplay scene, with the same 2-bar energy check.
    /// </summary>
    public void PlayLevelHalloween(int levelNumber)
    {

        if (PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) >= 2)
        {
            if (!levelHalloween[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
            {

                if (SoundManager_Script._instance != null)
                {
                    SoundManager_Script._instance.buttonClickSound();
                }



                loadingScreenObject.SetActive(true);

                PlayerPrefs.SetInt(MyGameConstants.currentLevelPrefHalloween, levelNumber);

                SceneManager.LoadScene("GamePlay Halloween");

                AdsUtility.showAd(false);

            }
        }
        else
        {
            EnergyFillerDialogue.SetActive(true);
        }
    }
    /// <summary>
    /// Returns to the main menu. It hides both level selection screens and clears both flags, so
    /// LateUpdate goes back to treating Escape as an exit.
    /// </summary>
    public void backButton()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound ();
		}

		main_menu_screen.SetActive (true);

		level_selection.SetActive (false);
        level_selectionHalloween.SetActive(false);
        inLevelSelection = false;
        inLevelSelectionHalloween = false;
    }

    /// <summary>
    /// Each store button below buys one entry of the purchase helper's SKUS list. Index 1 is unlock
    /// all levels. The same index must be matched in PurchaseSuccessful for the item to be granted.
    /// </summary>
    public void unlockAllButtonPressed()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS[1] must exist in the purchase helper's list, and PurchaseSuccessful must match that
        // same index for the purchase to take effect.
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[1].ID);
        
    }
    public void unlockAllButtonPressedhalloween()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[18].ID);

    }


    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[0].ID);

    }
    #region for test
    public void ThousandCoins()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[5].ID);
    }
    public void TwoThousandCoins()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[6].ID);
    }
    public void ThreeThousandCoins()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[7].ID);
    }
    public void FourThousandCoins()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[8].ID);
    }
    public void FiveThousandCoins()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[9].ID);
    }
    public void UnlockEverything()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[10].ID);
    }
    public void GodModePressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[2].ID);
    }
    public void DoubleDamagePressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[3].ID);
    }
    #endregion

    #region SRC
    /// <summary>
    /// Every store button goes through this method, which starts the purchase with this object as
    /// the listener for the result.
    /// </summary>
    public void handlerIAPItem(string id)
    {
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Only logs which item was cancelled. The Id is matched in order against SKUS entries 0, 1,
    /// 18, 2, 3 and 5 to 10, and any other Id is ignored.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (PELDERIXInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }else if (PELDERIXInAppPurchases.instance.SKUS[18].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels Halloween) InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## GodMode InApp Canceled ###########################");
                
        }
          
        else if (PELDERIXInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Double Damage InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## One Thousand InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[6].ID.Equals(Id))
        {
            Debug.Log("######################## Two Thousand InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[7].ID.Equals(Id))
        {
            Debug.Log("######################## Three Thousand InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[8].ID.Equals(Id))
        {
            Debug.Log("######################## Four Thousand InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[9].ID.Equals(Id))
        {
            Debug.Log("######################## Five Thousand InApp Canceled ###########################");
        }
        else if (PELDERIXInAppPurchases.instance.SKUS[10].ID.Equals(Id))
        {
            Debug.Log("######################## unlockeverything InApp Canceled ###########################");
        }
    }

    /// <summary>
    /// Grants the item whose SKU ID matches Id. The chain is checked in order and stops at the
    /// first match, and an Id that matches no branch grants nothing.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");


            AdsUtility.removeAds();

            RemoveAdsButton.SetActive(false);
            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All(Levels) In Apps Purchased Successfully");
            // Setting the count to the array length opens every normal level. The call right after
            // refreshes the screen and hides the unlock buttons.
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, level.Length);
            level_selection_initaliztion();

            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[18].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All(Levels Halloween) In Apps Purchased Successfully");
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPrefHalloween, levelHalloween.Length);
            level_selection_initaliztion();

            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
        {
            CustomAnalytics.logDesignEvent("GodMode In Apps Purchased Successfully");

            PlayerPrefs.SetInt(MyGameConstants.GodMode, 1);
            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        }
          
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))
        {
            CustomAnalytics.logDesignEvent("DamageDouble In Apps Purchased Successfully");

            PlayerPrefs.SetInt(MyGameConstants.DoubleDamage, 1);
            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[5].ID))
        {
            CustomAnalytics.logDesignEvent("1000 coins In Apps Purchased Successfully");
            Debug.Log("Adding Coins");
            // This branch adds 200 to both the spendable XP balance and the lifetime coin total.
            // For example, 50 XP becomes 250.
            PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) + 200);
            PlayerPrefs.SetInt(MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt(MyGameConstants.totalCoinsEarned, 0) + 200);
            RobotSelectionHandler.rsh.SetTotalCoins();
            UpdateMMCoins();
            // Of all the coin packs, only this branch refreshes the main menu coin text and shows
            // an Android toast.
            toastText("恭喜获得200金");
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[6].ID))
        {
            CustomAnalytics.logDesignEvent("2000 coins In Apps Purchased Successfully");
            Debug.Log("Adding Coins");
            PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) + 2500);
            PlayerPrefs.SetInt(MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt(MyGameConstants.totalCoinsEarned, 0) + 2500);
            RobotSelectionHandler.rsh.SetTotalCoins();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[7].ID))
        {
            CustomAnalytics.logDesignEvent("3000 coins In Apps Purchased Successfully");
            Debug.Log("Adding Coins");
            PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) + 3700);
            PlayerPrefs.SetInt(MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt(MyGameConstants.totalCoinsEarned, 0) + 3700);
            RobotSelectionHandler.rsh.SetTotalCoins();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[8].ID))
        {
            CustomAnalytics.logDesignEvent("4000 coins In Apps Purchased Successfully");
            Debug.Log("Adding Coins");
            PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) + 5300);
            PlayerPrefs.SetInt(MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt(MyGameConstants.totalCoinsEarned, 0) + 5300);
            RobotSelectionHandler.rsh.SetTotalCoins();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[9].ID))
        {
            CustomAnalytics.logDesignEvent("5000 coins In Apps Purchased Successfully");
            Debug.Log("Adding Coins");
            PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) + 6500);
            PlayerPrefs.SetInt(MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt(MyGameConstants.totalCoinsEarned, 0) + 6500);
            RobotSelectionHandler.rsh.SetTotalCoins();
        }
        else if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[10].ID))
        {
            // Unlocks everything at once: all levels in both modes, all five robots in both modes,
            // and both selection screens refreshed through their static instances.
            CustomAnalytics.logDesignEvent("unlockeverything In Apps Purchased Successfully");
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, level.Length);
            level_selection_initaliztion();
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPrefHalloween, levelHalloween.Length);
            level_selection_initaliztion();
            PlayerPrefs.SetInt(MyGameConstants.robot1, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot2, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot3, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot4, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot5, 1);
            // Both character screens are updated right away through their static instances, rsh
            // and chs, which must already be set.
            RobotSelectionHandler.rsh.HideUnlockAllButton();
            RobotSelectionHandler.rsh.SwitchButtons(RobotSelectionHandler.rsh.currentRobot);
            PlayerPrefs.SetInt(MyGameConstants.robot1halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot2halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot3halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot4halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot5halloween, 1);
            CharacterHalloweenSel.chs.HideUnlockAllButton();
            CharacterHalloweenSel.chs.SwitchButtons(CharacterHalloweenSel.chs.currentRobot);

            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        }

    }
    #endregion
    /// <summary>
    /// Trades 100 XP for 2 energy bars. It needs at least 100 XP and no more than 4 bars, so the
    /// result never goes past 6. For example, 4 bars and 150 XP become 6 bars and 50 XP.
    /// </summary>
    public void Get2EnergyBars()
    {

        if (PlayerPrefs.GetInt(MyGameConstants.XP, 0) >= 100)
        {
            // With 5 or 6 bars, the energy-full notice opens instead and no XP is spent.
            if (PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) <= 4)
            {
                PlayerPrefs.SetInt(MyGameConstants.EnergyBars, PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) + 2);
                PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) - 100);
                StartCoroutine(EnergyFilledPopUp());
                CheckEnergy();
                UpdateMMCoins();
                 RobotSelectionHandler.rsh.SetTotalCoins();
            }
            else
            {
                EnergyFull.SetActive(true);
            }
        }
        else
        {
            GetsomeCoins.SetActive(true);
        }

    }
    /// <summary>
    /// Reward for a finished video: 2 bars for free, under the same limit of 4 bars or fewer before
    /// adding.
    /// </summary>
    public void VideotoGet2EnergyBars()
    {

        if (PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) <= 4)
        {
            PlayerPrefs.SetInt(MyGameConstants.EnergyBars, PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) + 2);
            StartCoroutine(EnergyFilledPopUp());
            CheckEnergy();
        }
        else
        {
            EnergyFull.SetActive(true);
        }

    }
    /// <summary>
    /// Trades 200 XP for 4 bars. It is only allowed at 2 bars or fewer, so 2 bars become 6. Too
    /// little XP opens the get-coins dialog instead.
    /// </summary>
    public void Get4EnergyBars()
    {


        if (PlayerPrefs.GetInt(MyGameConstants.XP, 0) >= 200)
        {
            if (PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) <= 2)
            {
                PlayerPrefs.SetInt(MyGameConstants.EnergyBars, PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) + 4);
                PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) - 200);
                StartCoroutine(EnergyFilledPopUp());
                CheckEnergy();
                UpdateMMCoins();
                RobotSelectionHandler.rsh.SetTotalCoins();
            }
            else
            {
                EnergyFull.SetActive(true);
            }
        }
        else
        {
            GetsomeCoins.SetActive(true);
        }

    }
    /// <summary>
    /// Trades 300 XP for a full refill of 6 bars, only allowed when energy is 0 or lower.
    /// </summary>
    public void Get6EnergyBars()
    {
        if (PlayerPrefs.GetInt(MyGameConstants.XP, 0) >= 300)
        {
            if (PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) <= 0)
            {
                PlayerPrefs.SetInt(MyGameConstants.EnergyBars, PlayerPrefs.GetInt(MyGameConstants.EnergyBars, 0) + 6);
                PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) - 300);
                StartCoroutine(EnergyFilledPopUp());
                UpdateMMCoins();
                CheckEnergy();
                RobotSelectionHandler.rsh.SetTotalCoins();
            }
            else
            {
                EnergyFull.SetActive(true);
            }
        }

        else
        {
            GetsomeCoins.SetActive(true);
        }
    }
    /// <summary>
    /// Shows the energy-filled popup 0.2 seconds after the call and hides it 2.2 seconds later.
    /// </summary>
    IEnumerator EnergyFilledPopUp()
    {

        yield return new WaitForSeconds(0.2f);
        EnergyFilledPopup.SetActive(true);
        yield return new WaitForSeconds(2.2f);
        EnergyFilledPopup.SetActive(false);


    }
    /// <summary>
    /// A debugging helper that walks the whole child tree depth-first and logs each parent and
    /// child name.
    /// </summary>
    private void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }
    /// <summary>
    /// Logs each Text under the given object, including the object itself, with its parent's name
    /// and its content.
    /// </summary>
    private void OnShowText(Transform parent)
    {
        Text[] texts = parent.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            Debug.Log("字体父对象的名字是：" + texts[i].transform.parent.name + "字体的名字是：" + texts[i].transform.name+"字体是"+ texts[i].text);
        }
    }
    /// <summary>
    /// Walks the tree depth-first, logging the name of each child that has a ScrollRect. The object
    /// passed in is not checked itself.
    /// </summary>
    private void OnFindScrollRect(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).GetComponent<ScrollRect>())
                Debug.Log("ScrollRectName:" + parent.GetChild(i).name);
            OnFindScrollRect(parent.GetChild(i));
        }
    }


    #region Toast

    /// <summary>
    /// Shows a short Android toast through JNI. It works only on an Android player, since the Java
    /// classes it uses do not exist elsewhere.
    /// </summary>
    void toastText(object str)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        // Toasts must be created on the Android UI thread, so creating and showing it is wrapped
        // in a runnable run through runOnUiThread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
            Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }
    #endregion


    #endregion
}
