/*
 * Plays whole levels in the gameplay scene and checks what each game event does to the screen, the
 * stored prefs and the scene objects. Play enters a level the way a player would: it opens the
 * menu, stores the level number and six energy bars, loads the normal or Halloween gameplay scene,
 * waits out the loading screen and can dismiss the objectives. The "send", "trigger", "key" and
 * "wait" host commands and Kill then stand in for play. Results are read back through the shared
 * helpers, the prefs and the handler instance G. Play overwrites the energy count, so tests that
 * need a low count set it after Play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Returns the product ID stored at a SKU slot, so a test can pass G.PurchaseSuccessful the ID
    /// a completed purchase would carry; this file uses slots 2, 3 and 11 to 16.
    /// </summary>
    static string Id(int slot) { return PELDERIXInAppPurchases.instance.SKUS[slot].ID; }
    /// <summary>
    /// Reads the static handler field on every use instead of keeping a copy, so after each Play it
    /// returns whatever that field holds at that moment.
    /// </summary>
    static Gameplay_Script_Handler G { get { return Gameplay_Script_Handler.gsh; } }

    // Starts a level from the menu, past its loading screen and objectives.
    void Play(int level, bool halloween = false, bool ok = true)
    {
        Load("MainMenu");
        MyGameConstants.HalloweenMode = halloween;
        PlayerPrefs.SetInt(halloween ? MyGameConstants.currentLevelPrefHalloween : MyGameConstants.currentLevelPref, level);
        // Six bars is the full count, which the menu shows as a fill of 1. Setting it here gives
        // every test a known start, so a fail can be checked as 6 − 2 = 4.
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 6);
        Load(halloween ? "GamePlay Halloween" : "GamePlay");
        // The loading screen is still up right after the load and gone after 2.1 s, as
        // LevelStart_SetsUpTheStoredLevel checks.
        Run("wait 2.1");
        // Pressing OK on the objectives starts the fight. Callers pass ok: false when they inspect
        // the objectives themselves, or when the objectives are not up yet, as in level 6's
        // cutscene.
        if (ok) Run("send GamePlay Ok_dailoug_pressed");
    }

    void Kill(int level, int times)
    {
        // Each EnemiesKilled message sent to the level root counts one kill; three end each level
        // these tests play.
        for (int i = 0; i < times; i++) Run("send \"Level " + level + "\" EnemiesKilled");
    }

    /// <summary>
    /// Finds the weapon component at a numbered slot under that level's player.
    /// </summary>
    static WeaponBehavior Weapon(int level, int slot) { return Get<WeaponBehavior>("Level " + level + "/MainFPS/Player/Weapons/Weapon " + slot); }

    [Fact]
    public void LevelStart_SetsUpTheStoredLevel()
    {
        // Only weapon 3 is bought through its pref. Slot 4 stays unowned, while slot 7 is owned
        // without any pref and becomes the player's active weapon.
        PlayerPrefs.SetInt(MyGameConstants.weaponsPref + 3, 1);
        PlayerPrefs.SetInt(MyGameConstants.characterPrefs, 2);
        PlayerPrefs.SetInt(MyGameConstants.currentLevelPref, 5);
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 3);
        // The scene is loaded without the menu, so the stored 3 bars reach the HUD unchanged: 3 of
        // 6 bars gives the 0.5 fill checked below.
        Load("GamePlay");
        Assert.True(Shown("Level 5"));
        Assert.False(Shown("Level 4"));
        FPSPlayer player = Get<FPSPlayer>("Level 5/MainFPS/Player");
        Assert.Equal(-10f, player.transform.position.z);
        Assert.Equal(100f, player.hitPoints);
        Assert.True(Weapon(5, 3).haveWeapon);
        Assert.False(Weapon(5, 4).haveWeapon);
        Assert.True(Weapon(5, 7).haveWeapon);
        Assert.Same(Weapon(5, 7), player.WeaponBehaviorComponent);
        Assert.True(Shown("Level 5/Characters/Character 2"));
        Assert.False(Shown("Level 5/Characters/Character 0"));
        Assert.Equal(0.5f, Get<Image>("Canvas/HUD/Energy").fillAmount);
        // Right after the load the loading screen covers the level; the objective text only
        // appears once the 2.1 s wait has passed.
        Assert.True(Shown("Canvas/Loading"));
        Assert.False(Shown("Canvas/Level Fail/LevelFailInapps (1)/BG/GodMode"));
        Run("wait 2.1");
        Assert.False(Shown("Canvas/Loading"));
        Assert.True(Shown("Canvas/Objectives"));
        Assert.Equal("Objective 5", Get<Text>("Canvas/Objectives/Text").text);

        // Level 2 is the collecting level. Its HUD shows the pickup counter and hides the
        // crosshair, the weapon change button and the ammo readout.
        Play(2, ok: false);
        Assert.True(Shown("Canvas/HUD/Pickups"));
        Assert.False(Shown("Canvas/HUD/CrossHair"));
        Assert.False(Shown("Canvas/HUD/Controls/Weapons/Change"));
        Assert.False(Shown("Canvas/HUD/Ammo 1"));

        // Halloween levels read their own character key, so only this key selects character 4 in
        // the Halloween scene.
        PlayerPrefs.SetInt(MyGameConstants.characterPrefsHalloween, 4);
        Play(3, halloween: true, ok: false);
        Assert.True(Shown("Level 3/Characters/Character 4"));
        Assert.Equal("Objective 3", Get<Text>("Canvas/Objectives/Text").text);
    }

    [Theory]
    [InlineData(4, 3)]
    [InlineData(6, 6)]
    [InlineData(1, 1)]
    public void FirstWeapon_FallsBackToTheNearestOwnedOne(int level, int slot)
    {
        // Only weapon 3 is owned. Level 4 falls back to slot 3, while levels 6 and 1 keep slots 6
        // and 1 without any purchase. The chosen slot is read from firstWeapon, and the matching
        // weapon object must be active.
        PlayerPrefs.SetInt(MyGameConstants.weaponsPref + 3, 1);
        Play(level, ok: false);
        Assert.Equal(slot, Get<PlayerWeapons>("Level " + level + "/MainFPS/Player/Weapons").firstWeapon);
        Assert.True(Shown("Level " + level + "/MainFPS/Player/Weapons/Weapon " + slot));
    }

    [Fact]
    public void ObjectivesOk_StartsTheFight()
    {
        // With ok: false the objectives stay up, so this send is the first press of OK.
        Play(3, ok: false);
        Run("send GamePlay Ok_dailoug_pressed");
        Assert.False(Shown("Canvas/Objectives"));
        Assert.True(Shown("Canvas/HUD/MiniMap"));
        // The first enemy appears once the fight starts. The level 3 map stays hidden until the
        // kills are done.
        Assert.True(Shown("Level 3/Enemies/Enemy 1"));
        Assert.False(Shown("Level 3/map"));
        Assert.False(Shown("Canvas/HUD/Controls/Fire"));
        // Right after OK the fire button is still hidden; it and the weapon controls are shown 0.6
        // s later.
        Run("wait 0.6");
        Assert.True(Shown("Canvas/HUD/Controls/Fire"));
        Assert.True(Shown("Canvas/HUD/Controls/Weapons"));
    }

    [Fact]
    public void Kills_CountThenCompleteOrShowTheTask()
    {
        // Level 1 needs three kills, shown as "kills / 3".
        Play(1);
        Kill(1, 1);
        Assert.Equal("1 / 3", Get<Text>("Canvas/HUD/Kills").text);
        Assert.False(Shown("Canvas/Objectives"));
        // The second kill reopens the objectives with objective 4, a message in the middle of the
        // level, before the level ends.
        Kill(1, 1);
        Assert.True(Shown("Canvas/Objectives"));
        Assert.Equal("Objective 4", Get<Text>("Canvas/Objectives/Text").text);
        Kill(1, 1);
        // The third kill ends the level, but the complete panel only appears after 2.1 s.
        Run("wait 2.1");
        Assert.True(Shown("Canvas/Level Complete"));

        // Task texts for levels 3, 4 and 5 in that order, indexed by level − 3.
        string[] tasks = { "现在收集地图", "现在在他们的基地安置炸弹", "收集秘密文件，注意安全！" };
        for (int level = 3; level <= 5; level++)
        {
            Play(level);
            Kill(level, 3);
            Assert.Equal(tasks[level - 3], Get<Text>("Canvas/Task/Text").text);
            // In levels 3 to 5 the third kill does not complete the level. It reveals a pickup,
            // the map in level 3 and the case in 4 and 5. The task text is set at once, but its
            // panel only shows after the 2.1 s wait.
            Assert.True(Shown("Level " + level + "/" + (level == 3 ? "map" : "case")));
            Assert.False(Shown("Canvas/Task"));
            Run("wait 2.1");
            Assert.True(Shown("Canvas/Task"));
            Assert.False(Shown("Canvas/Level Complete"));
        }
        // On Halloween level 1 the third kill reveals the bone collector instead.
        Play(1, halloween: true);
        Kill(1, 3);
        Assert.Equal("现在收集骨头", Get<Text>("Canvas/Task/Text").text);
        Assert.True(Shown("Level 1/BoneCollector"));
    }

    [Fact]
    public void Level2Props_CountUpToEightThenComplete()
    {
        Play(2);
        // The trigger command takes the trigger object first and then the collider that enters it.
        Run("trigger \"Level 2/Props/Prop 1\" \"Level 2/MainFPS/Player\"");
        Assert.Equal("1/ 8", Get<Text>("Canvas/HUD/Pickups/Panel/Count").text);
        Assert.True(Get<AudioSource>("Level 2/Pickup Sound").isPlaying);
        Assert.True(Get<Animation>("Canvas/HUD/Pickups").isPlaying);
        Assert.False(Engine.Find("Level 2/Props/Prop 1").GetComponent<MapMarker>().shown);
        Assert.False(Shown("Level 2/Props/Prop 1"));
        // An enemy touching a prop does not count, so the counter stays at 1. Prop 2 is still in
        // place, which lets the loop below collect it.
        Run("trigger \"Level 2/Props/Prop 2\" \"Level 2/Enemies/Enemy 1\"");
        Assert.Equal(1, G.Level2CollectionProps);
        // The player collects props 2 to 7, seven in all. Even after the wait the level does not
        // complete.
        for (int i = 2; i <= 7; i++) Run("trigger \"Level 2/Props/Prop " + i + "\" \"Level 2/MainFPS/Player\"");
        Run("wait 2.1");
        Assert.False(Shown("Canvas/Level Complete"));
        // The eighth prop brings the count to "8/ 8", and the complete panel shows 2.1 s later.
        Run("trigger \"Level 2/Props/Prop 8\" \"Level 2/MainFPS/Player\"", "wait 2.1");
        Assert.Equal("8/ 8", Get<Text>("Canvas/HUD/Pickups/Panel/Count").text);
        Assert.True(Shown("Canvas/Level Complete"));
    }

    [Fact]
    public void Pickups_CompleteTheLevelOrPlayTheSkeletonCutscene()
    {
        Play(3);
        Kill(3, 3);
        // An enemy touching the map leaves the map arrow up.
        Run("trigger \"Level 3/map\" \"Level 3/Enemies/Enemy 1\"");
        Assert.True(Shown("Level 3/Arrow Map"));
        // The player's pickup swaps the map arrow for the brief arrow. It also turns off the map's
        // marker, collider and renderer, so the map cannot be picked up twice.
        Run("trigger \"Level 3/map\" \"Level 3/MainFPS/Player\"");
        Assert.False(Shown("Level 3/Arrow Map"));
        Assert.True(Shown("Level 3/Arrow Brief"));
        Assert.False(Get<MapMarker>("Level 3/map").shown);
        Assert.False(Get<BoxCollider>("Level 3/map").enabled);
        Assert.False(Get<MeshRenderer>("Level 3/map").enabled);
        Run("wait 2.1");
        Assert.True(Shown("Canvas/Level Complete"));

        Play(4);
        Kill(4, 3);
        Run("trigger \"Level 4/case\" \"Level 4/MainFPS/Player\"");
        // Level 4's case pickup does not bring up the brief arrow.
        Assert.False(Shown("Level 4/Arrow Brief"));

        Play(10, halloween: true);
        Kill(10, 3);
        // Here the bone collector reacts to an enemy's collider. On Halloween level 10 it plays
        // the skeleton cutscene instead of completing the level; the same pickup on level 9 below
        // shows Level Complete.
        Run("trigger \"Level 10/BoneCollector\" \"Level 10/Enemies/Enemy 1\"", "wait 2.1");
        Assert.False(Shown("Level 10/Arrow Map"));
        Assert.True(Shown("Level 10/Skeleton Cutscene"));
        Assert.False(Shown("Canvas/Level Complete"));
        Play(9, halloween: true);
        Kill(9, 3);
        Run("trigger \"Level 9/BoneCollector\" \"Level 9/Enemies/Enemy 1\"", "wait 2.1");
        Assert.True(Shown("Canvas/Level Complete"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Play(2);
        // Escape opens the pause panel with the level's objective, disables enemy AI and hides the
        // move controls. The time scale is not changed yet.
        Run("key Escape");
        Assert.True(Shown("Canvas/Pause"));
        Assert.Equal("Objective 2", Get<Text>("Canvas/Pause/Text").text);
        Assert.False(Get<AI>("Level 2/Enemies/Enemy 1").enabled);
        Assert.False(Shown("Canvas/HUD/Controls/Move"));
        Assert.Equal(1f, Time.timeScale);
        Log();
        // Log() just before clears older output, so the check sees only this wait. 1.3 s after
        // pausing, time nearly stops at 1e-07 rather than zero, and an interstitial is requested.
        Run("wait 1.3");
        Assert.Equal(1e-07f, Time.timeScale);
        Assert.Contains("[ads] interstitial", Log());
        // Resuming restores a time scale of 1 and re-enables the enemy's AI, which then counts as
        // spawned.
        Run("send GamePlay resume_game_play");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Canvas/Pause"));
        Assert.True(Get<AI>("Level 2/Enemies/Enemy 1").enabled);
        Assert.True(Get<AI>("Level 2/Enemies/Enemy 1").spawned);

        // Here the game is resumed 0.5 s after pausing, and the test waits past the 1.3 s mark.
        // The scale stays 1, so resuming cancels the freeze that was still pending.
        Run("send GamePlay pause_game_play", "wait 0.5", "send GamePlay resume_game_play", "wait 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Fail_TakesEnergyFreezesAndCountsOnlyTheFirstEnd()
    {
        Play(1);
        // Both ends arrive before a frame runs, and only the first counts. The fail panel shows,
        // the complete panel does not, and the unlocked level is not raised.
        Run("send GamePlay PlayerDied", "send GamePlay AllEnemiesKilled", "wait 2.1");
        Assert.True(Shown("Canvas/Level Fail"));
        Assert.Contains(Get<Text>("Canvas/Level Fail/Text").text, G.FailTexts);
        // A fail takes two bars: 6 → 4.
        Assert.Equal(4, Pref(MyGameConstants.EnergyBars));
        Assert.False(Shown("Level 1"));
        Assert.False(Shown("Canvas/Level Complete"));
        Assert.Equal(0, Pref(MyGameConstants.unlockedLevelPref));
        Log();
        // 1.7 s after the fail, time freezes and an interstitial is requested.
        Run("wait 1.7");
        Assert.Equal(1e-07f, Time.timeScale);
        Assert.Contains("[ads] interstitial", Log());
        // Calling the fail dialogue again after the level has already ended takes no more bars.
        G.level_fail_dailoug();
        Assert.Equal(4, Pref(MyGameConstants.EnergyBars));

        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 1);
        Play(1);
        // This is set after Play because Play writes six bars. A direct fail call with no earlier
        // end takes two bars from 1, which leaves -1, and the energy fill reads 0.
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 1);
        G.level_fail_dailoug();
        Assert.Equal(-1, Pref(MyGameConstants.EnergyBars));
        Assert.Equal(0f, Get<Image>("Canvas/Level Fail/Energy").fillAmount, 0);
    }

    [Fact]
    public void Complete_UnlocksTheNextLevelAndPaysXpOnce()
    {
        PlayerPrefs.SetInt(MyGameConstants.XP, 1000);
        Play(2);
        // This is set after Play so the stored value is exactly 2 when the level ends.
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, 2);
        // Sending the event twice still pays once: XP 1000 + 200 = 1200, and the unlocked level
        // goes from 2 to 3.
        Run("send GamePlay AllEnemiesKilled", "send GamePlay AllEnemiesKilled", "wait 2.1");
        Assert.Equal(3, Pref(MyGameConstants.unlockedLevelPref));
        Assert.Equal(1200, Pref(MyGameConstants.XP));
        Assert.Equal(" 200", Get<Text>("Canvas/Level Complete/completed bg/New XP").text);
        // The rewarded double adds 400 more, 1200 → 1600, and the label shows " 400" with its
        // leading space.
        Run("send GamePlay DoubleCoinRewardedVideoShow");
        Assert.Equal(1600, Pref(MyGameConstants.XP));
        Assert.Equal(" 400", Get<Text>("Canvas/Level Complete/completed bg/New XP").text);

        Play(1);
        Run("send GamePlay AllEnemiesKilled", "wait 2.1");
        // Replaying level 1 pays 150 (1600 → 1750) and leaves the unlocked level at 3. The stored
        // value is only raised, never lowered. The results fit max(stored, level + 1).
        Assert.Equal(3, Pref(MyGameConstants.unlockedLevelPref));
        Assert.Equal(1750, Pref(MyGameConstants.XP));

        Play(1, halloween: true);
        Run("send GamePlay AllEnemiesKilled", "wait 2.1");
        // Halloween completions write their own key, 0 → 2 here, and leave the normal key at 3.
        Assert.Equal(2, Pref(MyGameConstants.unlockedLevelPrefHalloween));
        Assert.Equal(3, Pref(MyGameConstants.unlockedLevelPref));

        // The last level unlocks nothing past the list.
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, 6);
        PlayerPrefs.SetInt(MyGameConstants.XP, 0);
        Play(6);
        // Level 6 is the last, so the unlocked level stays 6. Next then opens the level list 1.2 s
        // later.
        Run("send GamePlay AllEnemiesKilled", "wait 2.1", "send GamePlay next_button_pressed", "wait 1.2");
        Assert.Equal(6, Pref(MyGameConstants.unlockedLevelPref));
        Assert.True(Shown("Canvas/Level Selection"));
    }

    [Fact]
    public void AfterTheLevel_RestartHomeAndNext()
    {
        Play(1);
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 1);
        // With one bar, restart shows Go Home instead of reloading. With two bars the scene
        // reloads, which the host logs as a scene line.
        Run("send GamePlay restart_game_play");
        Assert.True(Shown("Canvas/Go Home"));
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 2);
        Log();
        Run("send GamePlay restart_game_play");
        Assert.Contains("[scene] GamePlay", Log());

        // The menu shows the energy dialogue, and the flag that asks for it reads 0 again once it
        // has been shown.
        Run("send GamePlay homeTogetEnergy");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Canvas/Energy Dialogue"));
        Assert.Equal(0, Pref(MyGameConstants.EnergyGetter));

        PlayerPrefs.SetInt(MyGameConstants.XP, 2100);
        Play(1);
        Run("send GamePlay home");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(Shown("Canvas/Energy Dialogue"));
        Play(1);
        // With the stored XP, finishing level 1 and pressing Next sets Coming_From_GP to "Yes". It
        // opens the character screen on character 1.
        Run("send GamePlay AllEnemiesKilled", "wait 2.1", "send GamePlay next_button_pressed", "wait 0.1");
        Assert.Equal("Yes", PlayerPrefs.GetString("Coming_From_GP"));
        Assert.True(Shown("Canvas/Robot Selection"));
        Assert.True(Shown("Canvas/Robot Selection/Character 1"));

        // Once robot 1 is owned, Next goes to the level list instead, and the pending character
        // selection reads 0.
        PlayerPrefs.SetInt(MyGameConstants.robot1, 1);
        Play(1);
        Run("send GamePlay AllEnemiesKilled", "wait 2.1", "send GamePlay next_button_pressed", "wait 1.2");
        Assert.Equal(0, Pref(MyGameConstants.characterSelection));
        Assert.True(Shown("Canvas/Level Selection"));
    }

    [Fact]
    public void InGamePurchases_UnpaidResumeTimePaidGrant()
    {
        Play(3);
        // The active weapon is kept so the ammo it gains can be compared against the starting
        // count.
        WeaponBehavior active = Get<FPSPlayer>("Level 3/MainFPS/Player").WeaponBehaviorComponent;
        int ammo = active.ammo;
        string[] buttons = { "GodModePressed", "DoubleDamagePressed", "OneFiftyButton", "TwoFiftyButton", "FiveThousandButton", "RFPSFiveFiftyButton", "RFPSFifteenButton", "RFPSthreeThousandButton" };
        foreach (string button in buttons)
        {
            // The time scale is set near zero before each button, as an open purchase dialog would
            // leave it. An unpaid attempt must restore 1 and change no ammo or god mode pref.
            Time.timeScale = 1e-07f;
            Run("send GamePlay " + button);
        }
        Assert.Equal(ammo, active.ammo);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Pref(MyGameConstants.GodMode));
        Assert.Contains("3000 Ammos InApp Canceled", Log());

        // SKU slots 11 to 16 grant these ammo counts to the active weapon, in order; the checks
        // add them up one after another.
        int[] packs = { 550, 1500, 3000, 150, 250, 5000 };
        for (int i = 0; i < 6; i++)
        {
            G.PurchaseSuccessful(Id(11 + i));
            ammo += packs[i];
            Assert.Equal(ammo, active.ammo);
        }
        // A rewarded video adds 30 rounds.
        Run("send GamePlay RewardedVideoShow");
        Assert.Equal(ammo + 30, active.ammo);

        Run("send GamePlay LevelFailInappWindowActive");
        // activeSelf is read because the enclosing Level Fail panel is inactive, so
        // activeInHierarchy would be false even once this panel is switched on.
        Assert.True(Engine.Find("Canvas/Level Fail/LevelFailInapps (1)").activeSelf);
        Assert.True(Get<Button>("Canvas/Level Fail/LevelFailInapps (1)/BG/GodMode").interactable);
        // Buying slots 2 and 3 stores the god mode and double damage prefs. The double damage
        // button is disabled at once.
        G.PurchaseSuccessful(Id(2));
        G.PurchaseSuccessful(Id(3));
        Assert.Equal(1, Pref(MyGameConstants.GodMode));
        Assert.Equal(1, Pref(MyGameConstants.DoubleDamage));
        Assert.False(Get<Button>("Canvas/Level Fail/LevelFailInapps (1)/BG/DoubleDamage").interactable);
        // In the next level the god mode button starts disabled, read from the stored pref.
        Play(3);
        Run("send GamePlay LevelFailInappWindowActive");
        Assert.False(Get<Button>("Canvas/Level Fail/LevelFailInapps (1)/BG/GodMode").interactable);
    }

    [Fact]
    public void Cutscene_ThenLandingShowsTheObjectives()
    {
        Play(6, ok: false);
        // Level 6 opens on the plane cutscene, and the objectives are held back until landing.
        Assert.True(Shown("Level 6/Cut Scene/Plane"));
        Assert.False(Shown("Canvas/Objectives"));
        Assert.Equal(90f, G.GetYRotation());
        Log();
        // Touching the ground ends the landing: the land scene hides, a fade into view is logged
        // and the objectives with objective 6 appear.
        Run("trigger \"Level 6/Land Scene/Ground\" \"Level 6/MainFPS/Player\"");
        Assert.False(Shown("Level 6/Land Scene"));
        Assert.Contains("[fade] into view", Log());
        Assert.True(Shown("Canvas/Objectives"));
        Assert.Equal("Objective 6", Get<Text>("Canvas/Objectives/Text").text);
    }

    [Fact]
    public void RateUsAndNotNow()
    {
        Play(1);
        Run("send GamePlay rateUSButton");
        Assert.Contains("[ads] rate app page", Log());
        // The Rate Us panel is shown by hand. not_now_rate hides it and shows Level Complete.
        Run("send \"Canvas/Rate Us\" SetActive true", "send GamePlay not_now_rate");
        Assert.False(Shown("Canvas/Rate Us"));
        Assert.True(Shown("Canvas/Level Complete"));
    }
}
