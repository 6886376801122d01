/*
 * Tests for the main-menu weapon shop and store. Each test sets cash or PlayerPrefs first, loads
 * the MainMenu scene and drives the UI with Run command strings that send messages to named
 * objects. It then checks the result through base-class helpers: Shown and Get for objects and
 * their components, Pref for stored values, Log for logged text, and the active scene. The pref
 * checks show that weapon n on the stand is stored at weaponsPref + n + 2, so weapons 0 to 5 use
 * pref slots 2 to 7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Returns the SKU id at a slot in the purchase list, so PurchaseSuccessful can be called as if
    /// that product's purchase had finished.
    /// </summary>
    static string Id(int slot) { return PELDERIXInAppPurchases.instance.SKUS[slot].ID; }

    /// <summary>
    /// Cash is set before the scene loads and before the panel is activated, so the panel starts
    /// from that balance.
    /// </summary>
    void OpenWeapons(int cash)
    {
        MyGameConstants.SetCash(cash);
        Load("MainMenu");
        Run("send Canvas/Weapons SetActive true");
    }

    [Fact]
    public void BrowseWeapons_WrapsAndShowsPriceOrSelect()
    {
        OpenWeapons(0);
        Assert.True(Shown("Canvas/Weapons/Stand/Weapon 0"));
        Assert.True(Shown("Canvas/Weapons/Dialogue/Select"));
        Assert.False(Shown("Canvas/Weapons/Dialogue/Buy"));
        Assert.Equal("0", Get<Text>("Canvas/Weapons/Dialogue/Price").text);
        // Weapon 0 is free and owned from the start, so its slot 2 pref is already 1 with no
        // purchase.
        Assert.Equal(1, Pref(MyGameConstants.weaponsPref + 2));
        // Pressing Left from the first weapon wraps to the last one, Weapon 5, which is locked and
        // costs 15000.
        Run("send Canvas/Weapons LeftButtonPressed");
        Assert.True(Shown("Canvas/Weapons/Stand/Weapon 5"));
        Assert.True(Shown("Canvas/Weapons/Dialogue/Name 5"));
        Assert.False(Shown("Canvas/Weapons/Stand/Weapon 0"));
        Assert.Equal("15000", Get<Text>("Canvas/Weapons/Dialogue/Price").text);
        Assert.True(Shown("Canvas/Weapons/Dialogue/Locked"));
        Assert.True(Shown("Canvas/Weapons/Dialogue/Buy"));
        Assert.False(Shown("Canvas/Weapons/Dialogue/Select"));
        // Two presses of Right from Weapon 5 wrap through Weapon 0 to Weapon 1.
        Run("send Canvas/Weapons RightButtonPressed", "send Canvas/Weapons RightButtonPressed");
        Assert.True(Shown("Canvas/Weapons/Stand/Weapon 1"));
    }

    [Fact]
    public void BuyWeapon_ForCashElseNotEnoughCoins_AndUnlockAll()
    {
        // With 3000 cash, buying Weapon 1 (pref slot 3) leaves 500, so that weapon costs 2500.
        OpenWeapons(3000);
        Run("send Canvas/Weapons RightButtonPressed", "send Canvas/Weapons BuyWeapon");
        Assert.Equal(1, Pref(MyGameConstants.weaponsPref + 3));
        Assert.Equal(500, MyGameConstants.getCash());
        Assert.Equal("500", Get<Text>("Canvas/Weapons/Dialogue/Cash").text);
        Assert.True(Shown("Canvas/Weapons/Dialogue/Select"));
        Assert.True(Shown("Canvas/Weapons/Dialogue/Unlock All"));

        // Weapon 2 costs more than the 500 left, so no cash is taken, its pref stays 0, and the
        // Not Enough Coins panel replaces both the dialogue and the stand.
        Run("send Canvas/Weapons RightButtonPressed", "send Canvas/Weapons BuyWeapon");
        Assert.Equal(0, Pref(MyGameConstants.weaponsPref + 4));
        Assert.Equal(500, MyGameConstants.getCash());
        Assert.True(Shown("Canvas/Weapons/Not Enough Coins"));
        Assert.False(Shown("Canvas/Weapons/Dialogue"));
        Assert.False(Shown("Canvas/Weapons/Stand"));

        Run("send Canvas/Weapons UnlockAllWeapons");
        // Unlock All sets every weapon slot from 2 through 7.
        for (int slot = 2; slot <= 7; slot++)
        {
            Assert.Equal(1, Pref(MyGameConstants.weaponsPref + slot));
        }
        // activeSelf reads the button's own flag, so it works even though the parent Dialogue was
        // hidden above.
        Assert.False(Engine.Find("Canvas/Weapons/Dialogue/Unlock All").activeSelf);
    }

    [Fact]
    public void SelectWeapon_StoresItAndLoadsGameplay_StoreOpensAndCloses()
    {
        OpenWeapons(0);
        // Opening the store hides the weapon stand, and closing it brings back the dialogue.
        Run("send Canvas/Weapons onStoreClick true");
        Assert.True(Shown("Canvas/Store"));
        Assert.False(Shown("Canvas/Weapons/Stand"));
        Run("send Canvas/Weapons onStoreClick false");
        Assert.False(Shown("Canvas/Store"));
        Assert.True(Shown("Canvas/Weapons/Dialogue"));
        // Two Right presses reach Weapon 2. Selecting it stores index 2 as the equipped weapon and
        // loads GamePlay.
        Run("send Canvas/Weapons RightButtonPressed", "send Canvas/Weapons RightButtonPressed", "send Canvas/Weapons SelectButtonPressed");
        Assert.Equal(2, Pref(MyGameConstants.equippedWeapon));
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void OpenStore_ShowsBalancesAndButtonStates()
    {
        // The prefs are set before loading so the store reads them when it opens: healthFactor 2
        // hides Double Health, and RemoveAds 1 disables Remove Ads.
        MyGameConstants.SetCash(1234);
        PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity, 2);
        PlayerPrefs.SetInt(MyGameConstants.healthFactor, 2);
        PlayerPrefs.SetInt("RemoveAds", 1);
        Load("MainMenu");
        Run("send Canvas/Store SetActive true");
        Assert.Equal("1234", Get<Text>("Canvas/Store/Cash").text);
        Assert.Equal("2", Get<Text>("Canvas/Store/Grenades").text);
        Assert.False(Shown("Canvas/Store/Dialogue/Cards/Double Health"));
        Assert.False(Get<Button>("Canvas/Store/Dialogue/Cards/Remove Ads").interactable);
        Assert.True(Get<Button>("Canvas/Store/Dialogue/Cards/Unlock All Levels").interactable);
        // The object name really ends in a space, and the path must match it exactly.
        Assert.True(Get<Button>("Canvas/Store/Dialogue/Cards/Unlock Everything ").interactable);
    }

    [Fact]
    public void DoubleHealthAndGrenades_ForCashOfAtLeastThePrice()
    {
        // Double health costs the full 1000 here and leaves 0 cash.
        MyGameConstants.SetCash(1000);
        Load("MainMenu");
        Run("send Canvas/Store SetActive true", "send Canvas/Store DoubleHealth");
        Assert.Equal(2, Pref(MyGameConstants.healthFactor));
        Assert.Equal(0, MyGameConstants.getCash());
        Assert.True(Shown("Canvas/Store/Warning"));
        Assert.StartsWith("You have successfully bought Double health", Get<Text>("Canvas/Store/Warning/Text").text);
        Assert.False(Shown("Canvas/Store/Dialogue/Cards/Double Health"));

        // With 499, one below the 500 grenade price, the purchase is refused and the price appears
        // in the message. With exactly 500 it goes through, so the check is cash at least equal to
        // the price.
        MyGameConstants.SetCash(499);
        Run("send Canvas/Store WarningDialogue false", "send Canvas/Store Buy3Gernades");
        Assert.Equal("Dont have Enough Cash: 500", Get<Text>("Canvas/Store/Warning/Text").text);
        Assert.Equal(0, Pref(MyGameConstants.gernadesQuantity));
        MyGameConstants.SetCash(500);
        Run("send Canvas/Store Buy3Gernades");
        Assert.Equal(3, Pref(MyGameConstants.gernadesQuantity));
        Assert.Equal("3", Get<Text>("Canvas/Store/Grenades").text);
        Assert.Equal("0", Get<Text>("Canvas/Store/Cash").text);
    }

    [Fact]
    public void StoreVideos_Give200CashOrOneGrenade()
    {
        Load("MainMenu");
        // The cash video adds 200. The grenade video adds one grenade and does not change cash.
        Run("send Canvas/Store SetActive true", "send Canvas/Store WatchVideoClickedForCash");
        Assert.Equal(200, MyGameConstants.getCash());
        Run("send Canvas/Store WatchVideoClickedForGernades");
        Assert.Equal(200, MyGameConstants.getCash());
        Assert.Equal(1, Pref(MyGameConstants.gernadesQuantity));
        Assert.Equal("1", Get<Text>("Canvas/Store/Grenades").text);
    }

    [Fact]
    public void StorePacks_UnpaidNothingPaidGrants()
    {
        Load("MainMenu");
        Run("send Canvas/Store SetActive true");
        string before = PlayerPrefs.Dump();
        // Clicks for indices -1 through 5 with no completed purchase must leave every pref
        // unchanged. The cancelled 7500 cash pack is still logged.
        for (int i = -1; i <= 5; i++)
        {
            Run("send Canvas/Store BuyButtonClicked " + i);
        }
        Assert.Equal(before, PlayerPrefs.Dump());
        Assert.Contains("Buy 7500 Cash Cancelled", Log());

        StoreHandlerScript store = Get<StoreHandlerScript>("Canvas/Store");
        store.PurchaseSuccessful(Id(2));
        store.PurchaseSuccessful(Id(3));
        store.PurchaseSuccessful(Id(4));
        // Slots 2, 3 and 4 together add 62500 to a zero balance.
        Assert.Equal(62500, MyGameConstants.getCash());
        Assert.Equal("62500", Get<Text>("Canvas/Store/Cash").text);
        // Slot 1 unlocks levels up to 6 and disables its own card.
        store.PurchaseSuccessful(Id(1));
        Assert.Equal(6, Pref(MyGameConstants.unlockedLevelPref));
        Assert.False(store.unlockAllLevels.interactable);
        store.PurchaseSuccessful(Id(5));
        Assert.Equal(1, Pref(MyGameConstants.weaponsPref + 7));
        // Unlock Everything stays interactable after the levels and weapon packs, and is disabled
        // only after the ads pack at slot 6.
        Assert.True(store.unlockEverything.interactable);
        store.PurchaseSuccessful(Id(6));
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.False(Shown("Canvas/Main Menu/MM_Buttons/Remove Ads"));
        Assert.False(store.unlockEverything.interactable);
    }
}
