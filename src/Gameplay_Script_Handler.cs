/*
 * Runs one gameplay scene: it picks the saved level for the chosen mode, turns on that level's
 * object, shows a two-second loading screen, then opens the objectives or starts a cut-scene. It
 * then handles pause, resume, restart, home and the single level-complete or level-fail outcome.
 * That outcome changes saved unlock progress, experience and energy. Rewarded videos and in-app
 * purchases call back into this class to grant ammo, experience or permanent boosts.
 * Time.timeScale is shared global state: pause and the end-of-level panels nearly freeze it, and
 * every way out of those states sets it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;



public class Gameplay_Script_Handler : MonoBehaviour ,IGSSInAppPurchases,RewardedVideoListenrer 
{

	/// <summary>
	/// Chooses which saved-progress keys and analytics labels are used throughout, so the two modes
	/// keep separate level progress.
	/// </summary>
	public bool HalloweenMode =false;

  
	[Header("### Objective Screen ###")]
	public GameObject objective_dailoug;

	/// <summary>
	/// Filled from objectiveTexts at index level minus one, so level 1 uses entry 0.
	/// </summary>
	public UnityEngine.UI.Text objectives;    // primary objectives
    public UnityEngine.UI.Text objectivesPart2;
    public bool showingPrimaryObjectives; //primary objective check

	/// <summary>
	/// Indexed by level minus one for the primary objective; secondary objectives pass an explicit
	/// index instead.
	/// </summary>
	public string[] objectiveTexts;           //collection of texts
	public string[] objectiveTextsPart2;
	/// <summary>
	/// Needs at least five entries, because the fail dialog picks a random index from 0 to 4.
	/// </summary>
	public string[] FailTexts;

	/// <summary>
	/// ImagePart2 is indexed by level minus one for both the objective dialog and the pause panel.
	/// </summary>
	public Sprite[] ImagePart1;                        // gameobject which is used as pause and objectives part-1
	public Sprite[] ImagePart2;                        // gameobject which is used as pause and objectives part-2

	public UnityEngine.UI.Image imageobj;
	public UnityEngine.UI.Image imageobj2;
	public UnityEngine.UI.Image ImageObjPause;
	public UnityEngine.UI.Text PauseTextBox;
	public UnityEngine.UI.Text FailTextBox;
	public UnityEngine.UI.Text PauseTextPart2;




	/// <summary>
	/// gp_3 is only shown again when the current level's enemies are active.
	/// </summary>
	[Header("### Assign Gameplay Button ###")]
	public GameObject gp_1;                          // gameplay button 1
	public GameObject gp_2;                          // gameplay button 2
	public GameObject gp_3;                          // gameplay button 3


	public GameObject WeaponChangeButton;            // Weapon Change enable and disable of gameplay button 3



	[Header("### Loading Screen ###")]
	public GameObject loadingScreenObject;           // gameobject which is used as loading screen


	[Header("### Level Paused Dialoug ###")]
	public GameObject pause_dailoug;                 // gameobject which is used as level paused panel


	[Header("### Level Failed Dialoug ###")]
	public GameObject level_fail;                    // gameobject which is used as level failed panel

	[Header("### Level Complete Dialoug ###")]
	public GameObject level_complete;                // gameobject which is used as level complete panel

	[Header("### Total Levels in Scene ###")]
	public GameObject[] totalLevels;                 // gameobject which is used as levels in a scene



	[Header("### Other Gameplay Variables ###")]
	public bool level_complete_or_fail_event;        // level complete panel event
	public bool displayAdsOnce;                      // ad pops up only one time(admob and unity)


	public bool level_complete_test;                 // testing purpose for level complete panel
	public bool level_fail_test;                     // testing purpose for level failed panel


	public GameObject rate_us_dialoug;               // gameobject which is used as rateus panel

	/// <summary>
	/// Read in Awake from the mode-specific current-level key, defaulting to 1, and used as the
	/// index into totalLevels and the reward table.
	/// </summary>
	public int selectedLevel_Prefs;                  // current selected level
	public int unlockedLevel_Prefs;                   // current un selected levels

	//Killed Enemies Count X/X 
	public Text TargetsKilled;

	//enabled only in level 1 (objective)
	public GameObject MiniMap;
   
    

    //set xp text
    public int xp;
	/// <summary>
	/// Holds the experience gained by this level alone, shown next to the running total in xp.
	/// </summary>
	public int Xpnew;
	public Text Xptext;
	public Text XpNewText;


	//level2 count 
	public int Level2CollectionProps;

	// level 2 pickup counter panel enabled
	public GameObject PickupCounter;
	public GameObject CrossHair;

	//inApp panel
	public GameObject GodMode;
	public GameObject DoubleDamage;

	// LevelFail InApp Panel
	public GameObject   InappLevelFail;

	public GameObject GetAmmosButton1;
	public GameObject GetAmmosButton2;


	/// <summary>
	/// Only one of these two flags is true while a rewarded video is pending; RewardedVideoComplete
	/// reads them and then clears both.
	/// </summary>
	private bool give30ammos;
	private bool givedoublereward;
	

	public GameObject LevelTaskDialogue;



	/// <summary>
	/// Energy is stored as a count out of 6 bars; each failure takes 2 and a restart needs at least
	/// 2.
	/// </summary>
	public int EnergyLevelBar;
	public int LevelCompletevalue;

	public GameObject GoToHomeDialogue;
	public Image LevelFailEnergyBar;
	public Image LevelCompleteEnergyBar;
	public Image GPEnergyBar;



	//Script instance
	public static Gameplay_Script_Handler gsh;


	/// <summary>
	/// Hides the large banner that the objective dialog and the complete panel may have left on
	/// screen when the scene is unloaded.
	/// </summary>
	void OnDestroy()
	{
		AdsUtility.hideBigBanner ();
	}


	// ***************************************** Start of the Script ********************************************** //

	// Use this for initialization

	void Awake()
	{

		// The static instance is set first so that other scripts can reach this handler as soon as
		// the scene starts.
		gsh = this;

	if( SoundManager_Script._instance != null)
	{
		SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
		SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = true;
	}

		// Halloween mode and normal mode read different preference keys, so each keeps its own
		// current level.
		if(HalloweenMode)
		{
		selectedLevel_Prefs=PlayerPrefs.GetInt(MyGameConstants.currentLevelPrefHalloween, 1);
			CustomAnalytics.logLevelStarted ("Level Started Devil ",selectedLevel_Prefs.ToString());
		}
		else
		{
		selectedLevel_Prefs=PlayerPrefs.GetInt(MyGameConstants.currentLevelPref, 1);
			CustomAnalytics.logLevelStarted ("Level Started Firing",selectedLevel_Prefs.ToString());

		}



		//Banner Controller Hide
		Debug.Log("Hide Banner and Log Screen Event Call Sent");
		AdsUtility.hideBanner ();


		if(HalloweenMode)
		{
		unlockedLevel_Prefs=PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPrefHalloween, 1);
		}
		else 
		{
		unlockedLevel_Prefs=PlayerPrefs.GetInt(MyGameConstants.unlockedLevelPref, 1);
		}


		// Time.timeScale is global and outlives a scene load, so any near-zero scale left over
		// from a pause or end panel is cleared here.
		Time.timeScale = 1; // Fall-Back-trick


		// Set to 1 on entering gameplay; next_button_pressed sets it back to 0 before returning to
		// the menu.
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		// The level object is only turned on when the saved number is no greater than the array
		// length.
		if (selectedLevel_Prefs <= totalLevels.Length) {
			loadNextLevel (selectedLevel_Prefs);
		} 

		StartCoroutine (loadScreenDisplay ());
	}

	/// <summary>
	/// Sets up level-specific HUD parts once the level number is known from Awake.
	/// </summary>
	void Start()
	{

		// .....set  ammo ....

		if(HalloweenMode)
		{
		if(selectedLevel_Prefs<5)
		{

			GetAmmosButton1.SetActive(true);
		}
		else if(selectedLevel_Prefs>=5)
		{

			GetAmmosButton2.SetActive(true);
		}

		}
		else
		{
		// Levels 1 and 2 of normal mode hide the weapon switch and crosshair; level 2 also shows
		// the pickup counter. Halloween mode skips these cases.
		if(selectedLevel_Prefs==1)
		{
			WeaponChangeButton.SetActive(false);
			CrossHair.SetActive(false);
		}
		else if(selectedLevel_Prefs==2)
		{
			WeaponChangeButton.SetActive(false);
			PickupCounter.SetActive(true);
			CrossHair.SetActive(false);
		}
		if(selectedLevel_Prefs<5)
		{

			GetAmmosButton1.SetActive(true);
		}
		else if(selectedLevel_Prefs>=5)
		{

			GetAmmosButton2.SetActive(true);
		}

		}

		GetAmmosButton1.SetActive(false);
		GetAmmosButton2.SetActive(false);

		// The stored energy count becomes a 0 to 1 fill; for example 4 bars gives 4 / 6 ≈ 0.67.
		GPEnergyBar.fillAmount = PlayerPrefs.GetInt (MyGameConstants.EnergyBars, 0) / 6f;


		// The double-reward button and both boost buttons start hidden; they are found by path
		// under the panels, so renaming those children breaks these lookups.
		level_complete.transform.Find("completed bg/Double Reward").gameObject.SetActive (false);

		level_fail.transform.Find("LevelFailInapps (1)/BG/GodMode").gameObject.SetActive (false);
		level_fail.transform.Find("LevelFailInapps (1)/BG/DoubleDamage").gameObject.SetActive (false);

	}


	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
		

	/// <summary>
	/// Marks the pending video as an ammo refill before asking for the ad; RewardedVideoComplete
	/// acts on this flag.
	/// </summary>
	public void RewardedVideoShow()
	{
		give30ammos = true;
		givedoublereward = false;
		AdsUtility.showRewardedVideo (this);

	}


	/// <summary>
	/// Marks the pending video as a doubled level reward, for use on the complete panel.
	/// </summary>
	public void  DoubleCoinRewardedVideoShow()
	{
		give30ammos = false;
		givedoublereward = true;
		AdsUtility.showRewardedVideo (this);
	}


	/// <summary>
	/// Callback from the ad service after a rewarded video finishes; which reward is granted
	/// depends on the show method that was called last.
	/// </summary>
	public void RewardedVideoComplete()
	{
		// The ammo reward also sets time back to normal speed and resumes background music, since
		// the video may have been started while play was paused.
		if (give30ammos) {
			Time.timeScale = 1;

			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().player.WeaponBehaviorComponent.ammo += 30;


			if( SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.buttonClickSound();
				SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
			}
		}
		else if(givedoublereward)
		{
			// Adds the level reward twice on top of the saved total, which already holds one
			// reward from XpCalculateAnim. With a reward of 100 and 1000 XP before the level: the
			// saved total is 1100, this makes 1300, and 200 is shown as the new gain.
			xp = PlayerPrefs.GetInt (MyGameConstants.XP, 0);
			xp=xp+Menus_Script_Handler.msh.LevelCompleteReward[selectedLevel_Prefs]+Menus_Script_Handler.msh.LevelCompleteReward[selectedLevel_Prefs];
			Xpnew=Menus_Script_Handler.msh.LevelCompleteReward[selectedLevel_Prefs]+Menus_Script_Handler.msh.LevelCompleteReward[selectedLevel_Prefs];
			Xptext.text = " " + xp.ToString();
			XpNewText.text = " " + Xpnew.ToString();
			PlayerPrefs.SetInt (MyGameConstants.XP, xp);

		}

		// Both flags are cleared so that a later callback cannot grant the same reward again.
		give30ammos = givedoublereward = false;

	}


	// ***************************************** Function to load the Levels in the scene ********************************************** //

	private void loadNextLevel(int levelNumber)
	{
		// Only turns the level object on; every other level object keeps its scene state.
		totalLevels [levelNumber].SetActive (true);
	}

	// ***************************************** Function to load the Loading Screen at the start ********************************************** //


	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive (true);
		// WaitForSeconds uses scaled time, and Awake set the scale to 1, so this is two real
		// seconds.
		yield return new WaitForSeconds(2);
		loadingScreenObject.SetActive (false);


		// display the objectives after loading screen for only primary objectives...not for cut-scenes
		if (!totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().hasCutScene) {
			// Levels with a cut-scene skip the objective dialog here and leave the start to the
			// level's own cut-scene code.
			showPrimaryObjectives ();  // obj display
		} else {
			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().cutSceneInitilized(); // cut-sc
		}


	}


	// ***************************************** Functions to set the Content of Initial Obective faded in Image and Text ********************************************** //

	void initializeObjective_Text()
	{
		// The large banner stays up while the dialog is open; Ok_dailoug_pressed hides it.
		AdsUtility.showBigBanner (BigBannerPosition.Left);

		// Level 3, for example, reads entry 2 of each text and sprite array.
		objectives.text = objectiveTexts [selectedLevel_Prefs - 1];
        objectivesPart2.text = objectiveTextsPart2[selectedLevel_Prefs - 1];
        imageobj2.sprite = ImagePart2[selectedLevel_Prefs - 1];
        imageobj2.SetNativeSize();
        objective_dailoug.SetActive (true);
        // Nothing in this class clears this flag, so once it is set every later press of OK also
        // briefly hides the gameplay buttons.
        showingPrimaryObjectives = true;
	}

	/// <summary>
	/// Only swaps the first text line and reopens the dialog; the second line and the image keep
	/// what the primary objective set.
	/// </summary>
	void initializeObjective_Text(int textIndex)
	{
		objectives.text = objectiveTexts [textIndex];
		objective_dailoug.SetActive (true);


	}

	/// <summary>
	/// Ends the level only when the count is exactly 8. Extra calls at 8 start more LevelOver runs,
	/// but the outcome flag lets only the first one show a panel.
	/// </summary>
	public void TotalCountCheck()
	{
		if (Level2CollectionProps == 8) {
			AllEnemiesKilled ();
		}
	}

    public void showPrimaryObjectives()
    {
        initializeObjective_Text();
    }

    public void showSecondaryObjectives(int textIndex)
    {
        initializeObjective_Text(textIndex);
    }

	/// <summary>
	/// Returns the yaw in degrees of the current level's player position transform.
	/// </summary>
	public float GetYRotation(){
		return totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().playerPos.transform.eulerAngles.y;
	}
	// ***************************************** Function for updating the status of Game play ********************************************** //

	void LateUpdate()
	{
		 // Escape, which is also the Android back button, always opens pause, even when the
		 // objective dialog or an end panel is showing.
		 if (Input.GetKeyDown(KeyCode.Escape)) 
		 {
            pause_game_play();
		}

		// For Testing Purposes
		if (level_complete_test)
		{
			// The test flags act once and reset themselves, so they can be ticked in the Inspector
			// to preview a panel.
			level_complete_test = false;
			level_complete_dailoug();
		}

		if (level_fail_test)
		{
			level_fail_test = false;
			level_fail_dailoug ();
		}


	}


	// ***************************************** Functions for updating individual Buttons ********************************************** //

	public void rateUSButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		
		CustomAnalytics.logDesignEvent ("User Rated from Gameplay");
		AdsUtility.openRateApp();

	}


	/// <summary>
	/// Called before every panel opens, so that play input cannot reach the game behind the panel.
	/// </summary>
	public void hide_all_game_play_buttons()
	{
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}


	public void show_all_game_play_buttons()
	{
		// NewGP button
		gp_1.SetActive (true);
		gp_2.SetActive (true);

		// gp_3 stays hidden until the level's enemies are active, which happens when the objective
		// dialog is dismissed.
		if(totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().Enemies.activeInHierarchy == true)// NewGP button
		gp_3.SetActive (true);



	}


	//xp bar fill amount

	public void XpCalculate()
	{

		// The complete panel shows energy as it is saved; a completion does not change it.
		LevelCompletevalue = PlayerPrefs.GetInt (MyGameConstants.EnergyBars, 0);
		LevelCompleteEnergyBar.fillAmount = LevelCompletevalue/ 6f;


		// The total is read now and increased 0.05 seconds later in XpCalculateAnim.
		xp = PlayerPrefs.GetInt (MyGameConstants.XP, 0);
		StartCoroutine (XpCalculateAnim ());

	}
	IEnumerator XpCalculateAnim()
	{
		yield return new WaitForSeconds (0.05f);
		// Adds this level's reward from the menu handler's table, indexed by level number, and
		// saves it right away. For example, 1000 plus a reward of 150 stores 1150.
		xp=xp+Menus_Script_Handler.msh.LevelCompleteReward[selectedLevel_Prefs];
		Xpnew=Menus_Script_Handler.msh.LevelCompleteReward[selectedLevel_Prefs];
		Xptext.text = " " + xp.ToString();
		XpNewText.text = " " + Xpnew.ToString();
		PlayerPrefs.SetInt (MyGameConstants.XP, xp);

	}


	/// <summary>
	/// Dismissing the objective dialog is what starts play: the minimap and the level's enemies are
	/// turned on here.
	/// </summary>
	public void Ok_dailoug_pressed()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
	

      
		objective_dailoug.SetActive (false);


		AdsUtility.hideBigBanner ();

		MiniMap.SetActive (true);

		totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().Enemies.SetActive (true);

		// Halloween mode always hides the post-kill pickup; normal mode hides it only in levels 3,
		// 4 and 5.
		if (HalloweenMode) 
		{

			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().PickupItemAfterKillingEnemies.SetActive (false);
		}
	else 	if (selectedLevel_Prefs == 3) 
		{

			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().PickupItemAfterKillingEnemies.SetActive (false);
		} else if (selectedLevel_Prefs == 4) 
		{

			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().PickupItemAfterKillingEnemies.SetActive (false);
		} else if (selectedLevel_Prefs == 5) 
		{

			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().PickupItemAfterKillingEnemies.SetActive (false);
		}

		// disable the game play button coroutine goes here
		if (showingPrimaryObjectives) {
			 // initial game play buttons is hided for an interval
			StartCoroutine(disable_game_play_buttons_on_start (0.5f));
		}
	}



	/// <summary>
	/// Hides the buttons, then shows them again after the delay in scaled time; the delay is the
	/// 0.5 s passed in by Ok_dailoug_pressed.
	/// </summary>
	IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		hide_all_game_play_buttons (); // executing

		yield return new WaitForSeconds (disable_time);

		show_all_game_play_buttons ();
	}



	/// <summary>
	/// Buttons for boosts that have already been bought, stored as preference value 1, are greyed
	/// out instead of hidden.
	/// </summary>
	public void LevelFailInappWindowActive(){


		InappLevelFail.SetActive (true);
		if (PlayerPrefs.GetInt (MyGameConstants.GodMode, 0) == 1) {
			GodMode.GetComponent<Button> ().interactable=false;
		}
		if (PlayerPrefs.GetInt (MyGameConstants.DoubleDamage, 0) == 1) {
			DoubleDamage.GetComponent<Button> ().interactable=false;
		}

	}

	public void pause_game_play()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Stop();//background sound
		}
		
		hide_all_game_play_buttons ();  // hide all game play buttons 


		// The freeze is delayed so the pause panel can appear first; the panel is opened on the
		// lines below while time still runs.
		StartCoroutine (delayedTimeScaler_Pause());


		// The pause panel repeats the current primary objective, with the same level minus one
		// index as the objective dialog.
		PauseTextBox.text = objectiveTexts [selectedLevel_Prefs - 1];//Medium Text
		PauseTextPart2.text = objectiveTextsPart2 [selectedLevel_Prefs - 1];//Medium Text
		ImageObjPause.sprite= ImagePart2 [selectedLevel_Prefs - 1];//smallText
		ImageObjPause.SetNativeSize();//which is used to recover the origin size of Image when replacing the sprite.
		pause_dailoug.SetActive (true);

		// enemies pausing

		AI[] enemies = totalLevels [selectedLevel_Prefs].GetComponent<LevelModel>().Enemies.GetComponentsInChildren<AI>();
		// GetComponentsInChildren leaves out inactive children by default, so only enemies that
		// are active at this moment are disabled.
		foreach (var enemy in enemies) {
			enemy.enabled = false;
		}
	}


	/// <summary>
	/// Waits 1.2 seconds of scaled time. The scale is set to a tiny nonzero value only if the panel
	/// is still open, so a quick resume is not frozen. The ad request is made either way.
	/// </summary>
	IEnumerator delayedTimeScaler_Pause ()
	{

		yield return new WaitForSeconds (1.2f);

		if (pause_dailoug.activeInHierarchy)
			 Time.timeScale = 1e-07f;

		Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
		AdsUtility.showAd (false);


	}

	/// <summary>
	/// Undoes pause_game_play: music, buttons, time scale, panel and enemy AI are all restored.
	/// </summary>
	public void resume_game_play()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		show_all_game_play_buttons ();  // show all game play buttons 


		Time.timeScale = 1; // speeding up of time

		pause_dailoug.SetActive (false);

		AI[] enemies = totalLevels [selectedLevel_Prefs].GetComponent<LevelModel>().Enemies.GetComponentsInChildren<AI>();
		foreach (var enemy in enemies) {
			// Each enemy found is marked as spawned before its AI component is enabled again.
			enemy.spawned=true;
			enemy.enabled = true;
		}
	}

	public void restart_game_play()
	{
		// Restart needs at least the 2 bars that a failure takes. With fewer, the go-home dialog
		// opens instead of the scene reloading.
		if (PlayerPrefs.GetInt (MyGameConstants.EnergyBars, 0) >= 2) {
		

			if( SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.buttonClickSound();
			}

			Time.timeScale = 1; // speeding up of time

			// Reloads the scene by build index, so a fresh Awake reads the same saved level again.
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		} else {
			GoToHomeDialogue.SetActive (true);
		}

	}


	/// <summary>
	/// Time is set back to 1 before leaving, because the main menu would otherwise inherit a
	/// near-zero scale.
	/// </summary>
	public void home()
    {
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}    
      
        Time.timeScale = 1; // speeding up of time

        SceneManager.LoadScene("MainMenu");


      
	}


	public void homeTogetEnergy()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}    
		// Stores EnergyGetter as 1 before loading the main menu, unlike the plain home button.
		PlayerPrefs.SetInt (MyGameConstants.EnergyGetter, 1);
		Time.timeScale = 1; // speeding up of time

		SceneManager.LoadScene("MainMenu");
	}


	public void not_now_rate()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		rate_us_dialoug.SetActive (false);
        // Closing the rate dialog shows the complete panel again.
        level_complete.SetActive(true);
	}


	// ***************************************** Functions to show the Dailoughs and events ********************************************** //

	public void level_fail_dailoug()
	{

		// The flag is set before any other step, so a second call during the same level does
		// nothing.
		if (!level_complete_or_fail_event) {
			if (HalloweenMode) 
			{
			CustomAnalytics.logLevelFailed("Failed Level Devil",""+selectedLevel_Prefs);
			}
			else
			{
			CustomAnalytics.logLevelFailed("Failed Level Firing",""+selectedLevel_Prefs);
			}

			level_complete_or_fail_event = true;


			if( SoundManager_Script._instance != null)
			{
SoundManager_Script._instance.gp_Sound_Stop();
		SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
			}
			hide_all_game_play_buttons ();  // hide all game play buttons 
			Handheld.Vibrate();

			// Random.Range with int arguments leaves out the upper bound, so failTextIndex is 0 to 4.
			// FailTexts needs at least 5 entries.
			int failTextIndex = UnityEngine.Random.Range (0, 5);

			// The loop below only writes every fail text to the log.
			FailTextBox.text = FailTexts [failTextIndex];
				for(int i=0 ; i<FailTexts.Length ; i++)
				{
					Debug.Log("text33333333= "+FailTexts[i]);
				}
			level_fail.SetActive (true);

			// Energy is taken before the level object is turned off.
			EnergyLevelSetter ();
            // Turning the level object off stops everything inside it at once, including the
            // player and enemies.
            totalLevels[selectedLevel_Prefs].SetActive(false);
				if( SoundManager_Script._instance != null)
				{
			SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = false;
				}
			// The near-freeze and the ad come 1.7 s later, so the fail sound and panel can play
			// first.
			StartCoroutine(delayedTimeScaler_CompleteFail());

        }
	}



	/// <summary>
	/// Subtracts 2 from saved energy with no lower bound. For example, 3 becomes 1 and the bar
	/// fills 1/6 ≈ 0.17; a stored 1 becomes -1, and Image clamps that fill to 0.
	/// </summary>
	public void EnergyLevelSetter()
	{
		EnergyLevelBar = PlayerPrefs.GetInt (MyGameConstants.EnergyBars, 0);

		EnergyLevelBar = EnergyLevelBar - 2;
		PlayerPrefs.SetInt (MyGameConstants.EnergyBars, EnergyLevelBar);

		LevelFailEnergyBar.fillAmount = EnergyLevelBar/ 6f;

	}

	public void level_complete_dailoug()
	{
		if (!level_complete_or_fail_event) 
		{
			// As in the fail path, the guard flag is set first, so only one outcome per level is
			// recorded.
			level_complete_or_fail_event = true;
			if (HalloweenMode) 
			{
			CustomAnalytics.logLevelCompleted("Level Completed Devil",""+selectedLevel_Prefs);
			}
			else
			{
				CustomAnalytics.logLevelCompleted("Level Completed Firing ",""+selectedLevel_Prefs);
			}
			if (HalloweenMode) 
			{

				// The next level unlocks only when the level just played is the highest one
				// unlocked and not the scene's last. Replaying an earlier level leaves progress as it is.
				if (PlayerPrefs.GetInt (MyGameConstants.currentLevelPrefHalloween, 1) == PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPrefHalloween, 1) && PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPrefHalloween, 1) < totalLevels.Length - 1) {
				
				PlayerPrefs.SetInt (MyGameConstants.unlockedLevelPrefHalloween, PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPrefHalloween, 1) + 1);
				
				unlockedLevel_Prefs=PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPrefHalloween, 1); // it is used for checking current level unlocked or not
				}


			}
			else{
			if (PlayerPrefs.GetInt (MyGameConstants.currentLevelPref, 1) == PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1) && PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1) < totalLevels.Length - 1) {
				
				PlayerPrefs.SetInt (MyGameConstants.unlockedLevelPref, PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1) + 1);
				
				unlockedLevel_Prefs=PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1); // it is used for checking current level unlocked or not
			}


			}

			Handheld.Vibrate();


			if( SoundManager_Script._instance != null)
			{
SoundManager_Script._instance.gp_Sound_Stop();
				SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);

			}     
			hide_all_game_play_buttons ();  // hide all game play buttons 
			level_complete.SetActive (true);
            
			// Starts the XP update, which runs after a 0.05 s wait while the panel is already
			// showing.
			XpCalculate ();

			if( SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = false;
			}
			// The level object is turned off after the panel opens, so the level's own scripts
			// stop running behind it.
			totalLevels [selectedLevel_Prefs].SetActive (false);
			AdsUtility.showBigBanner (BigBannerPosition.Left);
		    // Same delayed near-freeze and ad as the fail path.
		    StartCoroutine(delayedTimeScaler_CompleteFail());

		}
	}


	/// <summary>
	/// Time is set to 1e-07 instead of 0, which leaves it almost stopped. Every exit path sets it
	/// back to 1.
	/// </summary>
	IEnumerator delayedTimeScaler_CompleteFail()
	{

		yield return new WaitForSeconds (1.7f);

		Time.timeScale =1e-07f;
		showAds ();
	}

	public void next_button_pressed()
	{
		// Both branches differ only in the preference keys used: one set for Halloween mode, one
		// for normal mode.
		if (HalloweenMode) {
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
		}

		// characterselection based on xp
			if (xp >= 2200 && PlayerPrefs.GetInt (MyGameConstants.robot1halloween, 0) == 0) {
				// All branches that set 1 store the same value, so the result is 1 if any unowned
				// character has a threshold at or below xp. For example, xp 3500 with robot1 owned
				// and robot2 not owned falls to the second branch and stores 1.
				PlayerPrefs.SetInt (MyGameConstants.characterSelectionHalloween, 1);

			} else if (xp >= 3100 && PlayerPrefs.GetInt (MyGameConstants.robot2halloween, 0) == 0) {
				PlayerPrefs.SetInt (MyGameConstants.characterSelectionHalloween, 1);
			} else if (xp >= 5000 && PlayerPrefs.GetInt (MyGameConstants.robot3halloween, 0) == 0) {
				PlayerPrefs.SetInt (MyGameConstants.characterSelectionHalloween, 1);
			} else if (xp >= 6200 && PlayerPrefs.GetInt (MyGameConstants.robot4halloween, 0) == 0) {

				PlayerPrefs.SetInt (MyGameConstants.characterSelectionHalloween, 1);
			} else if (xp >= 7400 && PlayerPrefs.GetInt (MyGameConstants.robot5halloween, 0) == 0) {

				PlayerPrefs.SetInt (MyGameConstants.characterSelectionHalloween, 1);
			} else {
				PlayerPrefs.SetInt (MyGameConstants.characterSelectionHalloween, 0);
			}
		// Sets the from-gameplay string to Yes and the flag from Awake back to 0 before loading
		// the main menu.
		PlayerPrefs.SetString("Coming_From_GP", "Yes");
		PlayerPrefs.SetInt ("ChartBoastPart", 0);
		SceneManager.LoadScene("MainMenu");

		}
		else {
			if( SoundManager_Script._instance != null)
			{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
			}

			// characterselection based on xp
			if (xp >= 2200 && PlayerPrefs.GetInt (MyGameConstants.robot1, 0) == 0) {
				PlayerPrefs.SetInt (MyGameConstants.characterSelection, 1);

			} else if (xp >= 3100 && PlayerPrefs.GetInt (MyGameConstants.robot2, 0) == 0) {
				PlayerPrefs.SetInt (MyGameConstants.characterSelection, 1);
			} else if (xp >= 5000 && PlayerPrefs.GetInt (MyGameConstants.robot3, 0) == 0) {
				PlayerPrefs.SetInt (MyGameConstants.characterSelection, 1);
			} else if (xp >= 6200 && PlayerPrefs.GetInt (MyGameConstants.robot4, 0) == 0) {

				PlayerPrefs.SetInt (MyGameConstants.characterSelection, 1);
			} else if (xp >= 7400 && PlayerPrefs.GetInt (MyGameConstants.robot5, 0) == 0) {

				PlayerPrefs.SetInt (MyGameConstants.characterSelection, 1);
			} else {
				PlayerPrefs.SetInt (MyGameConstants.characterSelection, 0);
			}
			PlayerPrefs.SetString("Coming_From_GP", "Yes");

			PlayerPrefs.SetInt ("ChartBoastPart", 0);
			SceneManager.LoadScene("MainMenu");
		}
	}

	/// <summary>
	/// Every purchase button goes through this method and names this object as the callback target
	/// for PurchaseSuccessful and PurchaseFailed.
	/// </summary>
	public void handlerIAPItem(string id)
	{
		PELDERIXInAppPurchases.PurchaseItem (id, this);
	}
	/// <summary>
	/// SKU indices 11 to 16 are the ammo packs; for these, a failed or cancelled purchase sets time
	/// back to 1. For indices 2 and 3, the boosts, it only logs. An id that matches none of them
	/// does nothing.
	/// </summary>
	public void PurchaseFailed(string Id){


		if (PELDERIXInAppPurchases.instance.SKUS [14].ID.Equals (Id)) {
			
			Time.timeScale = 1f;
			Debug.Log ("######################## 150 Ammos InApp Canceled ###########################");
		} 
		else if (PELDERIXInAppPurchases.instance.SKUS[15].ID.Equals(Id))
		{

			Time.timeScale = 1f;
			Debug.Log ("######################## 250 Ammos InApp Canceled ###########################");
		}
		else if (PELDERIXInAppPurchases.instance.SKUS[16].ID.Equals(Id))
		{
			
			Time.timeScale = 1f;
			Debug.Log ("######################## 5000 Ammos InApp Canceled ###########################");

		}
		else if (PELDERIXInAppPurchases.instance.SKUS[11].ID.Equals(Id))
		{


			Time.timeScale = 1f;
			Debug.Log ("######################## 550 Ammos InApp Canceled ###########################");

		}
		else if (PELDERIXInAppPurchases.instance.SKUS[12].ID.Equals(Id))
		{
			
			Time.timeScale = 1f;
			Debug.Log ("######################## 1500 Ammos InApp Canceled ###########################");

		}
		else if (PELDERIXInAppPurchases.instance.SKUS[13].ID.Equals(Id))
		{
			
			Time.timeScale = 1f;
			Debug.Log ("######################## 3000 Ammos InApp Canceled ###########################");

		}
		else if (PELDERIXInAppPurchases.instance.SKUS[2].ID.Equals(Id))
		{
			// The boost purchases do not touch Time.timeScale.
			Debug.Log ("######################## GodMode InApp Canceled ###########################");

		}
		else if (PELDERIXInAppPurchases.instance.SKUS[3].ID.Equals(Id))
		{
			Debug.Log ("######################## Double Damage InApp Canceled ###########################");

		}

	}
	/// <summary>
	/// Matches the id against fixed SKU indices: 11 to 16 add ammo to the current level's player
	/// weapon, and 2 and 3 save a permanent boost.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
		
		//------ specific id purchase ac

		if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS[14].ID)) 
		{
			
			CustomAnalytics.logDesignEvent ("150 Ammos In Apps Purchased Successfully");
			// Ammo goes to the player of the level object picked by the current level number, the
			// same object LevelFailInappWindowActive and the pause code use.
			totalLevels [selectedLevel_Prefs].GetComponent<LevelModel> ().player.WeaponBehaviorComponent.ammo += 150;
			Time.timeScale = 1f;
		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[15].ID))
		{

			CustomAnalytics.logDesignEvent ("250 Ammos In Apps Purchased Successfully");
			totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().player.WeaponBehaviorComponent.ammo += 250;
			Time.timeScale = 1f;
		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[16].ID))
		{

			CustomAnalytics.logDesignEvent ("5000 In Apps Purchased Successfully");
			totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().player.WeaponBehaviorComponent.ammo += 5000;
			Time.timeScale = 1f;
		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[11].ID))
		{
			
			CustomAnalytics.logDesignEvent ("550 In Apps Purchased Successfully"); 
			totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().player.WeaponBehaviorComponent.ammo += 550;
			Time.timeScale = 1f;
		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[12].ID))
		{

			CustomAnalytics.logDesignEvent ("1500 In Apps Purchased Successfully"); 
			totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().player.WeaponBehaviorComponent.ammo += 1500;
			Time.timeScale = 1f;
		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[13].ID))
		{
			
			CustomAnalytics.logDesignEvent ("3000 In Apps Purchased Successfully"); 
			totalLevels[selectedLevel_Prefs].GetComponent<LevelModel>().player.WeaponBehaviorComponent.ammo += 3000;
			Time.timeScale = 1f;
		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
		{
			CustomAnalytics.logDesignEvent ("GodMode In Apps Purchased Successfully"); 

			// Saving 1 here is what makes LevelFailInappWindowActive grey out this button in later
			// levels as well.
			PlayerPrefs.SetInt (MyGameConstants.GodMode, 1);
			GodMode.GetComponent<Button> ().interactable = false;


		}
		else if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))
		{
			CustomAnalytics.logDesignEvent ("DamageDouble In Apps Purchased Successfully"); 

			PlayerPrefs.SetInt (MyGameConstants.DoubleDamage, 1);

			DoubleDamage.GetComponent<Button> ().interactable = false;


		}


	}


	/// <summary>
	/// Shows a non-rewarded ad; called by the end-of-level coroutine after time is nearly frozen.
	/// </summary>
	private void showAds(){
		AdsUtility.showAd (false);
	}

	// ***************************************** Game-External Functions ********************************************** //


	public void UpdateTotalKills(int TotalNoEnemies, int RemainingNoEnemies)
	{
		// Shows killed over total. For example, a total of 10 with 1 remaining shows 9 / 10.
		TargetsKilled.text = (TotalNoEnemies- RemainingNoEnemies).ToString () + " / " + TotalNoEnemies.ToString ();
        // One kill short of the total shows secondary objective 4 in level 4 and objective 3 in
        // other levels; the last kill shows objective 3. With 10 enemies, kills 9 and 10 both
        // reopen the dialog.
        if ((TotalNoEnemies - RemainingNoEnemies) == (TotalNoEnemies-1) && selectedLevel_Prefs==4)
        {
            showSecondaryObjectives(4);
        }
        else if ((TotalNoEnemies - RemainingNoEnemies) == (TotalNoEnemies ))
        {
            showSecondaryObjectives(3);
        }
        else if((TotalNoEnemies - RemainingNoEnemies) == (TotalNoEnemies-1))
        {
            showSecondaryObjectives(3);
        }
    }


    // ***************************************** Level Complettion handling ********************************************** //

    public void AllEnemiesKilled()
	{
		// Both level endings go through LevelOver, so buttons are hidden and a 2-second delay
		// passes before the panel.
		StartCoroutine(LevelOver(true));
	}


	public void PlayerDied()
	{
		StartCoroutine(LevelOver(false));
	}


	IEnumerator LevelOver(bool isComplete)
	{
		hide_all_game_play_buttons ();  // hide all game play buttons after level completes
		// Uses scaled time, so if the game is paused during this wait the panel is held back until
		// play resumes.
		yield return new WaitForSeconds (2f);
		if(isComplete)
		level_complete_dailoug ();
		else
		level_fail_dailoug ();
	}

	/// <summary>
	/// Asks for the GodMode purchase at SKU index 2; the result comes back through
	/// PurchaseSuccessful or PurchaseFailed.
	/// </summary>
	public void GodModePressed()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [2].ID);
	}
	public void DoubleDamagePressed()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [3].ID);
	}

	public void OneFiftyButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[14].ID);
		// Time is set to 1 as soon as the purchase is requested, without waiting for its result;
		// the other ammo buttons do the same.
		Time.timeScale = 1f;

	}

	public void TwoFiftyButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[15].ID);

		Time.timeScale = 1f;
	}

	public void FiveThousandButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[16].ID);
		Time.timeScale = 1f;

	}


	public void RFPSFiveFiftyButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[11].ID);
		Time.timeScale = 1f;

	}

	public void RFPSFifteenButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[12].ID);

		Time.timeScale = 1f;
	}

	public void RFPSthreeThousandButton()
	{
		if( SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume(); // backgorund sound resume
		}

		handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[13].ID);
		Time.timeScale = 1f;

	}



	/// <summary>
	/// Writes a log line for each child, naming the child and its parent, and recurses so that
	/// every descendant is logged depth-first.
	/// </summary>
	private void OnShowChild(Transform parent) {
	for (int i = 0; i < parent.childCount; i++) {
	Debug.Log("父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
	OnShowChild(parent.GetChild(i));
	}
	}

	/// <summary>
	/// GetComponentsInChildren includes the parent's own Text and, by default, only active ones;
	/// each line logs the text's parent name, its own name and its content.
	/// </summary>
	private void OnShowText(Transform parent) {
		Text[] texts = parent.GetComponentsInChildren<Text>();
		for (int i = 0; i < texts.Length; i++) {
			Debug.Log("字体父对象的名字是："+texts[i].transform.parent.name+"字体的名字是："+texts[i].transform.name+"字体是"+texts[i].text);
		}
	}

}
