/*
 * Sets up a level and tracks its objective. Awake moves the player to the spawn marker, sets
 * health and grants weapons from saved prefs plus any level-specific ones. It then activates the
 * saved character, picks the starting weapon and enables the main FPS object. Start loads the
 * enemy count and reports it to the gameplay handler. Each EnemiesKilled call counts down, and at
 * zero it either reveals a pickup with a task message or tells the handler that all enemies are
 * dead.
 */
using UnityEngine;
using System.Collections;

public class LevelModel : MonoBehaviour {

    public GameObject playerPos;
    public FPSPlayer player;
    public int SelectedChar = 1;
    public float initialHealth;
    public GameObject MainFPS, Environment, Enemies;


    public enum Weapons
    {
        Knife, M1911, Shotgun, MP5, AK47, M4, Sniper

    }
    public Weapons FirstWeapon;

    /// <summary>
    /// TotalNoEnemies comes from the inspector; RemainingNoEnemies is reset from it in Start and
    /// decremented once per EnemiesKilled call.
    /// </summary>
    public int TotalNoEnemies, RemainingNoEnemies;

    //   this bool is used while enable weapon when it is sniper level..
    public bool isSniperlevel;
    public int SniperIndex;
    public bool haveMachiingun;
    public int MGIndex, GernadesIndex;
    public bool haveGernade;
    void Awake()
    {
        ///<summary>
        /// Player Initial Position..!
        ///</summary>
        player.transform.position = playerPos.transform.position;
        player.transform.rotation = playerPos.transform.rotation;
        player.hitPoints = initialHealth;
        Environment.SetActive(true);

        // Slot e is marked owned only when the saved int under weaponsPref followed by e is 1, and
        // a missing key counts as not owned.
        PlayerWeapons pw = player.weaponObj.GetComponent<PlayerWeapons>();
        int totalWeapons = pw.maxWeapons;
        for (int e = 0; e < totalWeapons; e++)
        {
            if (PlayerPrefs.GetInt(MyGameConstants.weaponsPref + e, 0) == 1)
            {
                pw.weaponOrder[e].GetComponent<WeaponBehavior>().haveWeapon = true;
            }
        }
        // enable the sniper on sniper levels
        if (isSniperlevel)
        {
            pw.weaponOrder[SniperIndex].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        if (haveMachiingun)
        {
            pw.weaponOrder[MGIndex].GetComponent<WeaponBehavior>().haveWeapon = true;
        }

        // Every character model is hidden first, so only the one at the saved index stays active.
        // Halloween mode reads its own character pref.
        for (int a = 0; a < charachters.Length; a++)
        {
            charachters[a].SetActive(false);
        }
        if (Gameplay_Script_Handler.gsh.HalloweenMode)
        {
            charachters[(PlayerPrefs.GetInt(MyGameConstants.characterPrefsHalloween))].SetActive(true); // halloween special soldier to use
        }
        else
        {
            charachters[(PlayerPrefs.GetInt(MyGameConstants.characterPrefs))].SetActive(true); // will set as per the store purchase

        }
        // This must run after ownership is set, because GunSelection checks haveWeapon to choose
        // the starting slot.
        GunSelection();
        // The main FPS object is enabled last, once position, health, weapons and character are in
        // place.
        MainFPS.SetActive(true);
    }

    #region cutScene
    public GameObject[] charachters;
    public bool hasCutScene;
    public GameObject cutSceneObj, LandSceneObj;

    #endregion

    #region HalloweenMode
    public GameObject PickupItemAfterKillingEnemies;
    public GameObject CutsceneSkeleton;
    #endregion
    
    
    
    void Start()
    {
        // Start runs after Awake, so the countdown is reset here and the initial totals are pushed
        // to the handler's kill display.
        RemainingNoEnemies = TotalNoEnemies;
        UpdateTargets();
    }

    public void EnemiesKilled()
    {
        RemainingNoEnemies--;
        UpdateTargets();
        // At zero or below, Halloween mode and levels 3, 4 and 5 set a task message, reveal the
        // pickup item and show the dialogue after a delay. Any other level finishes right away
        // through AllEnemiesKilled.
        if (RemainingNoEnemies <= 0)
        {
            if (Gameplay_Script_Handler.gsh.HalloweenMode)
            {
                Gameplay_Script_Handler.gsh.LevelTaskDialogue.GetComponentInChildren<UnityEngine.UI.Text>().text = "现在收集骨头";
                PickupItemAfterKillingEnemies.SetActive(true);
                StartCoroutine(LevelTaskDelay());
            }
            else
            {
                if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 3)
                {
                    Gameplay_Script_Handler.gsh.LevelTaskDialogue.GetComponentInChildren<UnityEngine.UI.Text>().text = "现在收集地图";
                    PickupItemAfterKillingEnemies.SetActive(true);
                    StartCoroutine(LevelTaskDelay());
                }
                else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 4)
                {
                    Gameplay_Script_Handler.gsh.LevelTaskDialogue.GetComponentInChildren<UnityEngine.UI.Text>().text = "现在在他们的基地安置炸弹";
                    PickupItemAfterKillingEnemies.SetActive(true);
                    StartCoroutine(LevelTaskDelay());
                }
                else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 5)
                {
                    Gameplay_Script_Handler.gsh.LevelTaskDialogue.GetComponentInChildren<UnityEngine.UI.Text>().text = "收集秘密文件，注意安全！";
                    PickupItemAfterKillingEnemies.SetActive(true);
                    StartCoroutine(LevelTaskDelay());
                }
                else
                {
                    Gameplay_Script_Handler.gsh.AllEnemiesKilled();
                }
            }
        }
    }

    /// <summary>
    /// Holds back the task dialogue for one second; its text has already been set before this
    /// starts.
    /// </summary>
    IEnumerator LevelTaskDelay()
    {
        yield return new WaitForSeconds(1);
        Gameplay_Script_Handler.gsh.LevelTaskDialogue.SetActive(true);
    }
    public void UpdateTargets()
    {
        Gameplay_Script_Handler.gsh.UpdateTotalKills(TotalNoEnemies, RemainingNoEnemies);
    }
    public void cutSceneInitilized()
    {
        cutSceneObj.SetActive(true);
    }
    /// <summary>
    /// Runs when the landing sequence ends. It hides the landing object, starts a 1.5 second black
    /// fade through LevelLoadFade and shows the primary objectives.
    /// </summary>
    public void OnReachedGround()
    {
        LandSceneObj.SetActive(false);
        player.levelLoadFadeObj.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1.5f, true);
        Gameplay_Script_Handler.gsh.showPrimaryObjectives();
    }


    /// <summary>
    /// Maps FirstWeapon to a weaponOrder slot, from Knife at 1 through Sniper at 7. If that slot
    /// isn't owned, FirstWeapon steps down one weapon and the method calls itself again. Example:
    /// Sniper and M4 are unowned but AK47 is owned, so firstWeapon becomes 5 and FirstWeapon is
    /// left as AK47. Knife sets slot 1 without any check, so the chain always stops there at the
    /// latest.
    /// </summary>
    public void GunSelection()
    {
        print("gunSlection" + FirstWeapon);
        switch (FirstWeapon)
        {
            case Weapons.Knife:
                player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 1;
                break;
            case Weapons.M1911:
                if (player.weaponObj.GetComponent<PlayerWeapons>().weaponOrder[2].GetComponent<WeaponBehavior>().haveWeapon)
                    player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 2;
                else
                {
                    FirstWeapon = Weapons.Knife;
                    GunSelection();
                }
                break;
            case Weapons.Shotgun:
                if (player.weaponObj.GetComponent<PlayerWeapons>().weaponOrder[3].GetComponent<WeaponBehavior>().haveWeapon)
                    player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 3;
                else
                {
                    FirstWeapon = Weapons.M1911;
                    GunSelection();
                }
                break;
            case Weapons.MP5:
                if (player.weaponObj.GetComponent<PlayerWeapons>().weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon)
                    player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 4;
                else
                {
                    FirstWeapon = Weapons.Shotgun;
                    GunSelection();
                }

                break;
            case Weapons.AK47:
                if (player.weaponObj.GetComponent<PlayerWeapons>().weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon)
                    player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 5;
                else
                {
                    FirstWeapon = Weapons.MP5;
                    GunSelection();
                }

                break;
            case Weapons.M4:
                if (player.weaponObj.GetComponent<PlayerWeapons>().weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon)
                    player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 6;
                else
                {
                    FirstWeapon = Weapons.AK47;
                    GunSelection();
                }

                break;
            case Weapons.Sniper:
                if (player.weaponObj.GetComponent<PlayerWeapons>().weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon)
                    player.weaponObj.GetComponent<PlayerWeapons>().firstWeapon = 7;
                else
                {
                    FirstWeapon = Weapons.M4;
                    GunSelection();
                }

                break;

            default:
                break;
        }
    }
}
