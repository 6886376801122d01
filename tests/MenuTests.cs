/*
 * Exercises the main menu scene: energy bars, the story and level lists, the normal and Halloween
 * character screens, settings, links and the store. Tests load MainMenu, set prefs directly and
 * send handler methods to the "Menu", "Robots" and "Robots Halloween" objects. They read results
 * from the prefs, the shown panels and the lines the host logs for ads, links, quality and
 * billing. Paid purchases are simulated by calling the menu handler's PurchaseSuccessful with a
 * SKU ID, and unpaid ones by sending the button messages, which must leave the prefs as they were.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Returns the product ID at a SKU slot, for use with PurchaseSuccessful.
    /// </summary>
    static string Id(int slot) { return PELDERIXInAppPurchases.instance.SKUS[slot].ID; }

    [Fact]
    public void OpenMenu_FirstVisitFillsEnergyAndLaterVisitsShowTheStoredBars()
    {
        // On the first visit the menu fills energy to six bars, a fill of 1 (bars / 6), and the
        // loading screen lasts about five seconds.
        Load("MainMenu");
        Assert.Equal(6, Pref(MyGameConstants.EnergyBars));
        Assert.Equal(1f, Get<Image>("Canvas/Main Menu/Energy").fillAmount);
        Assert.True(Shown("Canvas/Loading"));
        Assert.False(Shown("Canvas/Store/Dialogue/Cards/God Mode"));
        // Rate Us is hidden by an x scale of 0 rather than by being deactivated.
        Assert.Equal(0f, Engine.Find("Canvas/Settings/Dialoug/Other Buttons/Rate Us").transform.localScale.x);
        Assert.True(Shown("Canvas/Main Menu/MM_Buttons/Remove Ads"));
        Assert.True(Shown("Canvas/Main Menu/Halloween Mode/Lock"));
        Run("wait 5.1");
        Assert.False(Shown("Canvas/Loading"));

        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 3);
        PlayerPrefs.SetInt(MyGameConstants.EnergyGetter, 1);
        PlayerPrefs.SetInt(MyGameConstants.XP, 420);
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, 6);
        PlayerPrefs.SetInt("RemoveAds", 1);
        // The second visit reads the stored state: 3 bars is a fill of 0.5. EnergyGetter 1 opens
        // the energy dialogue and is reset to 0. RemoveAds hides its button, six unlocked levels
        // drop the Halloween lock, and the coins label shows XP.
        Load("MainMenu");
        Assert.Equal(0.5f, Get<Image>("Canvas/Main Menu/Energy").fillAmount);
        Assert.True(Shown("Canvas/Energy Dialogue"));
        Assert.Equal(0, Pref(MyGameConstants.EnergyGetter));
        Assert.False(Shown("Canvas/Main Menu/MM_Buttons/Remove Ads"));
        Assert.False(Shown("Canvas/Main Menu/Halloween Mode/Lock"));
        Assert.Equal("420", Get<Text>("Canvas/Main Menu/Coins").text);
    }

    [Fact]
    public void Play_TypesTheStoryOnceThenOpensTheLevelList()
    {
        Load("MainMenu");
        // Play opens the level list beneath the story. After 1.2 s the story has typed 1 to 5
        // characters, and OK stays hidden until typing ends.
        Run("send Menu playButton", "wait 1.2");
        Text story = Get<Text>("Canvas/Story/Text");
        Assert.InRange(story.text.Length, 1, 5);
        Assert.False(Shown("Canvas/Story/OK"));
        Assert.True(Shown("Canvas/Level Selection"));
        Assert.False(Shown("Canvas/Level Selection/Levels/Level 1/Lock"));
        Assert.True(Shown("Canvas/Level Selection/Levels/Level 2/Lock"));
        Run("send Canvas/Story/Text skipIt", "wait 0.1");
        Assert.True(story.text.Length > 20);
        Assert.True(Shown("Canvas/Story/OK"));

        // After hiding the story and going back, Play does not bring the story back within this
        // scene load.
        Run("send Canvas/Story SetActive false", "send Menu backButton", "send Menu playButton", "wait 1.2");
        Assert.False(Shown("Canvas/Story"));
        Assert.True(Shown("Canvas/Level Selection"));
    }

    [Fact]
    public void PlayLevel_LoadsAnUnlockedLevelWithEnergyOnly()
    {
        Load("MainMenu");
        // Level 2 is locked, so the scene does not change. Level 1 loads once the list is open.
        Run("send Menu PlayLevel 2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Run("send Menu playButton", "wait 1.2", "send Menu PlayLevel 1");
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Pref(MyGameConstants.currentLevelPref));
        Assert.True(Shown("Level 1"));

        // One bar is not enough to start a level: the menu stays and shows the energy dialogue.
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 1);
        Load("MainMenu");
        Run("send Menu playButton", "wait 1.2", "send Menu PlayLevel 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Canvas/Energy Dialogue"));
    }

    [Fact]
    public void HalloweenMode_OpensItsCharacterScreenThenItsLevels()
    {
        Load("MainMenu");
        // With no levels stored as unlocked, the checker shows the Halloween unlock notice. With
        // six it stays hidden, as the next test shows.
        Run("send Menu HalloweenModeUnlockChecker");
        Assert.True(Shown("Canvas/Main Menu/Halloween Mode/Unlock Notice"));
        // This sets the static Halloween flag and opens the Halloween character screen, with its
        // unlock-all button hidden.
        Run("send Menu playButton_newHalloween");
        Assert.True(MyGameConstants.HalloweenMode);
        Assert.True(Shown("Canvas/Robot Selection Halloween"));
        Assert.False(Shown("Canvas/Robot Selection Halloween/Bg/UnlockAll"));
        // Selecting a character opens the Halloween story and level list within 1.2 s, with level
        // 1 open.
        Run("send \"Robots Halloween\" SelectCharacter", "wait 1.2");
        Assert.False(Shown("Canvas/Robot Selection Halloween"));
        Assert.True(Shown("Canvas/Story Halloween"));
        Assert.True(Shown("Canvas/Level Selection Halloween"));
        Assert.False(Shown("Canvas/Level Selection Halloween/Levels/Level 1/Lock"));
        Run("send Menu PlayLevelHalloween 1");
        Assert.Equal("GamePlay Halloween", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Pref(MyGameConstants.currentLevelPrefHalloween));
    }

    [Fact]
    public void HalloweenNotice_StaysHiddenPastFiveLevels()
    {
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, 6);
        Load("MainMenu");
        Run("send Menu HalloweenModeUnlockChecker");
        Assert.False(Shown("Canvas/Main Menu/Halloween Mode/Unlock Notice"));
    }

    [Fact]
    public void BackFromGameplay_OpensTheDueCharacterOnceElseTheLevelList()
    {
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetInt(MyGameConstants.characterSelection, 1);
        PlayerPrefs.SetInt(MyGameConstants.XP, 2300);
        // Coming back from gameplay with character 1 due opens the character screen on that
        // character, with the unlock-all dialogue hidden. The due pref is reset to 0, so it opens
        // only once.
        Load("MainMenu");
        Assert.True(Shown("Canvas/Robot Selection"));
        Assert.False(Shown("Canvas/Robot Selection/Unlock All Chars Dialogue"));
        Assert.True(Shown("Canvas/Robot Selection/Character 1"));
        Assert.Equal(0, Pref(MyGameConstants.characterSelection));

        // The next load goes to the level list after 1.2 s instead.
        Load("MainMenu");
        Run("wait 1.2");
        Assert.False(Shown("Canvas/Robot Selection"));
        Assert.True(Shown("Canvas/Level Selection"));

        // In Halloween mode the due character is read from, and cleared in, the Halloween key.
        MyGameConstants.HalloweenMode = true;
        PlayerPrefs.SetInt(MyGameConstants.characterSelectionHalloween, 1);
        Load("MainMenu");
        Assert.True(Shown("Canvas/Robot Selection Halloween"));
        Assert.Equal(0, Pref(MyGameConstants.characterSelectionHalloween));
    }

    [Fact]
    public void BackAndEscape_LeaveEitherLevelListElseAskForTheExitAd()
    {
        Load("MainMenu");
        // Escape from the level list returns to the main menu without the exit ad. Escape on the
        // main menu asks for it.
        Run("send Menu playButton", "wait 1.2", "key Escape");
        Assert.True(Shown("Canvas/Main Menu"));
        Assert.False(Shown("Canvas/Level Selection"));
        Assert.DoesNotContain("exit interstitial", Log());
        Run("key Escape");
        Assert.Contains("[ads] exit interstitial", Log());

        // Escape leaves the Halloween level list the same way, with no exit ad.
        Run("send Menu playButton_newHalloween", "send \"Robots Halloween\" SelectCharacter", "wait 1.2", "key Escape");
        Assert.True(Shown("Canvas/Main Menu"));
        Assert.False(Shown("Canvas/Level Selection Halloween"));
        Assert.DoesNotContain("exit interstitial", Log());
    }

    [Fact]
    public void Energy_TwoBarsForXpThenFullAndAVideoGivesTwo()
    {
        Load("MainMenu");
        // Energy is set after the load, because the first load fills it to six.
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 4);
        PlayerPrefs.SetInt(MyGameConstants.XP, 150);
        // Two bars cost 100 XP: 4 bars and 150 XP become 6 bars and 50 XP. The Energy Filled panel
        // closes after 2.3 s more.
        Run("send Menu Get2EnergyBars", "wait 0.3");
        Assert.Equal(6, Pref(MyGameConstants.EnergyBars));
        Assert.Equal(50, Pref(MyGameConstants.XP));
        Assert.Equal("50", Get<Text>("Canvas/Main Menu/Coins").text);
        Assert.True(Shown("Canvas/Energy Filled"));
        Run("wait 2.3");
        Assert.False(Shown("Canvas/Energy Filled"));

        // At six bars with only 50 XP the coins dialogue opens, so the price is checked before
        // fullness. With 100 XP the Energy Full panel shows and no XP is taken.
        Run("send Menu Get2EnergyBars");
        Assert.True(Shown("Canvas/Get Some Coins"));
        PlayerPrefs.SetInt(MyGameConstants.XP, 100);
        Run("send Menu Get2EnergyBars");
        Assert.True(Shown("Canvas/Energy Full"));
        Assert.Equal(100, Pref(MyGameConstants.XP));

        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 0);
        // A rewarded video adds two bars without cost: 0 → 2.
        Run("send Menu showRewardedAd false");
        Assert.Equal(2, Pref(MyGameConstants.EnergyBars));
        Assert.Equal(100, Pref(MyGameConstants.XP));
    }

    [Theory]
    [InlineData("Get4EnergyBars", 200, 2, 4)]
    [InlineData("Get6EnergyBars", 300, 0, 6)]
    public void EnergyPacks_KeepToTheirBarLimitAndPrice(string pack, int price, int most, int bars)
    {
        // Get4EnergyBars costs 200 and is allowed at up to 2 bars; Get6EnergyBars costs 300 and
        // only at 0. Both end at six.
        Load("MainMenu");
        // One XP short of the price opens the coins dialogue.
        PlayerPrefs.SetInt(MyGameConstants.XP, price - 1);
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, most);
        Run("send Menu " + pack);
        Assert.True(Shown("Canvas/Get Some Coins"));
        PlayerPrefs.SetInt(MyGameConstants.XP, price);
        // One bar above the limit shows Energy Full and changes nothing.
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, most + 1);
        Run("send Menu " + pack);
        Assert.True(Shown("Canvas/Energy Full"));
        Assert.Equal(most + 1, Pref(MyGameConstants.EnergyBars));
        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, most);
        // At the limit the bars are added and the exact price brings XP to 0.
        Run("send Menu " + pack);
        Assert.Equal(most + bars, Pref(MyGameConstants.EnergyBars));
        Assert.Equal(0, Pref(MyGameConstants.XP));
        // The video's two bars do not raise a count that is already six.
        Run("send Menu showRewardedAd false");
        Assert.Equal(most + bars, Pref(MyGameConstants.EnergyBars));
    }

    [Fact]
    public void UnlockLevelByVideo_InTheCurrentMode()
    {
        Load("MainMenu");
        // The video unlocks a level in the current mode: the normal key goes from 0 to 2, level
        // 2's lock hides and no unlock-everything dialogue appears.
        Run("send Menu playButton", "wait 1.2", "send Menu showRewardedAd true");
        Assert.Equal(2, Pref(MyGameConstants.unlockedLevelPref));
        Assert.False(Shown("Canvas/Level Selection/Levels/Level 2/Lock"));
        Assert.False(Shown("Canvas/Level Selection/Unlock Everything Dialogue"));

        Run("send Menu backButton", "send Menu playButton_newHalloween", "send \"Robots Halloween\" SelectCharacter", "wait 1.2");
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPrefHalloween, 9);
        // Unlock All is forced on so the test can see the video hide it. In Halloween mode the
        // Halloween key goes 9 → 10 and the normal key stays 2.
        Engine.Find("Canvas/Level Selection Halloween/Unlock All").SetActive(true);
        Run("send Menu showRewardedAd true");
        Assert.Equal(10, Pref(MyGameConstants.unlockedLevelPrefHalloween));
        Assert.Equal(2, Pref(MyGameConstants.unlockedLevelPref));
        Assert.False(Shown("Canvas/Level Selection Halloween/Levels/Level 10/Lock"));
        Assert.False(Shown("Canvas/Level Selection Halloween/Unlock All"));
    }

    [Fact]
    public void SettingsAndAbout_SetQualityAndOpenLinks()
    {
        Load("MainMenu");
        Run("send Menu settingsDialoug true");
        Assert.True(Shown("Canvas/Settings"));
        // Quality choices 1 to 3 map to engine levels 1, 3 and 5 and to the low, medium and high
        // sprites. Index 0 only pads the arrays so they match q.
        int[] levels = { 0, 1, 3, 5 };
        string[] names = { "", "low", "medium", "high" };
        for (int q = 1; q <= 3; q++)
        {
            Run("send Menu changeQuality_Settings " + q);
            Assert.Contains("[quality] level " + levels[q], Log());
            Assert.Equal(names[q] + " on", Get<Image>("Canvas/Settings/Dialoug/Quality/" + char.ToUpper(names[q][0]) + names[q].Substring(1)).sprite.name);
        }
        // After high is chosen, the low button shows its off sprite.
        Assert.Equal("low off", Get<Image>("Canvas/Settings/Dialoug/Quality/Low").sprite.name);
        Run("send Menu settingsDialoug false", "send Menu aboutUsDialoug true");
        Assert.False(Shown("Canvas/Settings"));
        Assert.True(Shown("Canvas/About Us"));
        Assert.False(Shown("Canvas/About Us/Facebook"));
        Assert.StartsWith("A shooter", Get<Text>("Canvas/About Us/Text").text);
        // Each link button logs an open-url line, and the rate button goes through the ads' rate
        // page.
        Run("send Menu visitFacebook", "send Menu visitYoutube", "send Menu visitTwitter", "send Menu privacyButton_Click", "send Menu rateUSButton", "send Menu moreAppsButton");
        string log = Log();
        foreach (string link in new[] { "facebook", "youtube", "twitter", "privacy" })
        {
            Assert.Contains("[open url] https://example.com/" + link, log);
        }
        Assert.Contains("[ads] rate app page", log);
        Assert.Contains("[open url] https://play.google.com/store/apps/developer", log);
    }

    [Fact]
    public void MenuPurchases_UnpaidChangeNothing()
    {
        Load("MainMenu");
        // Dumping every pref before and after proves the unpaid buttons, and the restore with
        // nothing to restore, wrote nothing.
        string before = PlayerPrefs.Dump();
        Run("send Menu RemoveAdsButtonPressed", "send Menu unlockAllButtonPressed", "send Menu unlockAllButtonPressedhalloween", "send Menu GodModePressed", "send Menu DoubleDamagePressed",
            "send Menu ThousandCoins", "send Menu FiveThousandCoins", "send Menu UnlockEverything", "send Menu RestoreButtonClick");
        Assert.Equal(before, PlayerPrefs.Dump());
        string log = Log();
        Assert.Contains("Remove Ads InApp Canceled", log);
        Assert.Contains("Unlock All(Levels Halloween) InApp Canceled", log);
        Assert.Contains("GodMode InApp Canceled", log);
        Assert.Contains("One Thousand InApp Canceled", log);
        Assert.Contains("unlockeverything InApp Canceled", log);
        Assert.Contains("[billing] no purchases to restore", log);
    }

    [Fact]
    public void MenuPurchases_PaidGrantEach()
    {
        Load("MainMenu");
        Menus_Script_Handler menu = Menus_Script_Handler.msh;
        // SKU slots as used here: 0 removes ads, 1 opens all 6 normal levels, 18 all 10 Halloween
        // levels, 2 god mode, 3 double damage, 5 gives 200 coins, 6 to 9 are coin packs and 10
        // unlocks character 5 in both modes.
        menu.PurchaseSuccessful(Id(0));
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.False(Shown("Canvas/Main Menu/MM_Buttons/Remove Ads"));
        menu.PurchaseSuccessful(Id(1));
        Assert.Equal(6, Pref(MyGameConstants.unlockedLevelPref));
        Assert.False(Get<Button>("Canvas/Store/Dialogue/Cards/Unlock All Levels").interactable);
        menu.PurchaseSuccessful(Id(18));
        Assert.Equal(10, Pref(MyGameConstants.unlockedLevelPrefHalloween));
        menu.PurchaseSuccessful(Id(2));
        menu.PurchaseSuccessful(Id(3));
        Assert.Equal(1, Pref(MyGameConstants.GodMode));
        Assert.Equal(1, Pref(MyGameConstants.DoubleDamage));
        Assert.False(Get<Button>("Canvas/Store/Dialogue/Cards/God Mode").interactable);

        menu.PurchaseSuccessful(Id(5));
        // The coin grant logs a toast, and the coins label updates to 200 at once.
        Assert.Contains("[toast] 恭喜获得200金", Log());
        Assert.Equal("200", Get<Text>("Canvas/Main Menu/Coins").text);
        int[] packs = { 2500, 3700, 5300, 6500 };
        for (int i = 0; i < 4; i++)
        {
            int xp = Pref(MyGameConstants.XP);
            menu.PurchaseSuccessful(Id(6 + i));
            Assert.Equal(xp + packs[i], Pref(MyGameConstants.XP));
        }
        // All XP here came from purchases, 200 + 2500 + 3700 + 5300 + 6500 = 18200, so the
        // total-earned pref must match it.
        Assert.Equal(Pref(MyGameConstants.XP), Pref(MyGameConstants.totalCoinsEarned));

        menu.PurchaseSuccessful(Id(10));
        Assert.Equal(1, Pref(MyGameConstants.robot5));
        Assert.Equal(1, Pref(MyGameConstants.robot5halloween));
        // activeSelf is read because these character screens are closed, so activeInHierarchy
        // would be false for both buttons.
        Assert.False(Engine.Find("Canvas/Robot Selection/Bg/UnlockAll").activeSelf);
        Assert.True(Engine.Find("Canvas/Robot Selection Halloween/Bg/Select").activeSelf);
    }

    [Fact]
    public void CharacterScreen_OpensOnTheDueCharacterUnlocksForXpAndSelects()
    {
        PlayerPrefs.SetInt(MyGameConstants.XP, 3200);
        Load("MainMenu");
        // With 3200 XP the normal character screen opens on character 1, locked, with the coins
        // shown.
        Run("send Menu playButton_new");
        Assert.True(Shown("Canvas/Robot Selection/Character 1"));
        Assert.False(Shown("Canvas/Robot Selection/Character 0"));
        Assert.True(Shown("Canvas/Robot Selection/Bg/Locked"));
        Assert.False(Shown("Canvas/Robot Selection/Bg/Select"));
        Assert.Equal("3200", Get<Text>("Canvas/Robot Selection/Bg/Coins").text);
        // Unlocking spends XP, stores robot1 and shows Select. Selecting stores character 1 and
        // opens the level list within 1.2 s.
        Run("send Robots UnlockCharacter");
        Assert.Equal(1, Pref(MyGameConstants.robot1));
        Assert.True(Shown("Canvas/Robot Selection/Bg/Select"));
        Run("send Robots SelectCharacter", "wait 1.2");
        Assert.Equal(1, Pref(MyGameConstants.characterPrefs));
        Assert.True(Shown("Canvas/Level Selection"));

        Run("send Menu backButton", "send Menu playButton_new");
        // The screen now opens on character 2, the next due character. Unlocking character 3 with
        // the XP left fails, so robot3 stays 0 and the lock stays shown.
        Assert.True(Shown("Canvas/Robot Selection/Character 2"));
        Run("send Robots SwitchButtons 3", "send Robots UnlockCharacter");
        Assert.Equal(0, Pref(MyGameConstants.robot3));
        Assert.True(Shown("Canvas/Robot Selection/Bg/Locked"));
    }

    [Fact]
    public void HalloweenCharacters_UseTheirOwnKeys()
    {
        PlayerPrefs.SetInt(MyGameConstants.XP, 2200);
        Load("MainMenu");
        // Unlocking and selecting on the Halloween screen write only the Halloween keys.
        Run("send Menu playButton_newHalloween", "send \"Robots Halloween\" UnlockCharacter", "send \"Robots Halloween\" SelectCharacter");
        Assert.Equal(1, Pref(MyGameConstants.robot1halloween));
        Assert.Equal(1, Pref(MyGameConstants.characterPrefsHalloween));
        Assert.Equal(0, Pref(MyGameConstants.robot1));
        Assert.Equal(0, Pref(MyGameConstants.characterPrefs));
    }

    [Fact]
    public void StoreButtons_OneInstanceAcrossScenesDisablesWhatWasBought()
    {
        // These prefs are set before the load so the store cards start disabled for what is
        // already bought.
        PlayerPrefs.SetInt(MyGameConstants.GodMode, 1);
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, 6);
        Load("MainMenu");
        InAppsPreferencesHandler first = InAppsPreferencesHandler.InappsInstance;
        Assert.False(Get<Button>("Canvas/Store/Dialogue/Cards/God Mode").interactable);
        Assert.True(Get<Button>("Canvas/Store/Dialogue/Cards/Double damage").interactable);
        Assert.False(Get<Button>("Canvas/Store/Dialogue/Cards/Unlock All Levels").interactable);
        Load("GamePlay");
        // The same store handler survives the move into gameplay.
        Assert.True(first == InAppsPreferencesHandler.InappsInstance && first != null);
        Load("MainMenu");
        // Back in the menu the first handler compares equal to null, as Unity's == does for a
        // destroyed object, and a new instance takes its place.
        Assert.True(first == null);
        Assert.NotNull(InAppsPreferencesHandler.InappsInstance);
    }
}
