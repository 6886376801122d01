/*
 * Holds the key strings that the screens share, one static mode flag and three cash helpers.
 * Halloween keys pair with normal ones, such as unlockedLevelPref and unlockedLevelPrefHalloween,
 * and CharacterHalloweenSel swaps its Halloween robot and character keys into the base handler.
 * Every cash change goes through getCash and SetCash, which read and write one int pref.
 */
using UnityEngine;

/// <summary>
/// The PlayerPrefs keys the screens share, the current mode and the cash balance, which is kept
/// apart from the XP that the menus call coins.
/// </summary>
public static class MyGameConstants
{
    /// <summary>
    /// A plain static field, so it lasts only while the process runs and is never stored in the
    /// prefs.
    /// </summary>
    public static bool HalloweenMode;

    public const string XP = "XP";
    public const string Cash = "Cash";
    public const string totalCoinsEarned = "TotalCoinsEarned";
    public const string EnergyBars = "EnergyBars";
    public const string EnergyGetter = "EnergyGetter";
    public const string FirstTimeMM = "FirstTimeMM";
    public const string GodMode = "GodMode";
    public const string DoubleDamage = "DoubleDamage";
    public const string healthFactor = "HealthFactor";
    public const string gernadesQuantity = "GernadesQuantity";
    public const string weaponsPref = "Weapon";
    public const string equippedWeapon = "EquippedWeapon";
    public const string unlockedLevelPref = "UnlockedLevel";
    public const string unlockedLevelPrefHalloween = "UnlockedLevelHalloween";
    public const string currentLevelPref = "CurrentLevel";
    public const string currentLevelPrefHalloween = "CurrentLevelHalloween";
    public const string isFirstTime = "IsFirstTime";
    public const string isFirstTimeHorror = "IsFirstTimeHorror";
    public const string characterPrefs = "Character";
    public const string characterPrefsHalloween = "CharacterHalloween";
    public const string characterSelection = "CharacterSelection";
    public const string characterSelectionHalloween = "CharacterSelectionHalloween";
    /// <summary>
    /// A robot key holding 1 marks that robot as unlocked. Character 0 has no key and is always
    /// unlocked.
    /// </summary>
    public const string robot1 = "Robot1";
    public const string robot2 = "Robot2";
    public const string robot3 = "Robot3";
    public const string robot4 = "Robot4";
    public const string robot5 = "Robot5";
    public const string robot1halloween = "Robot1Halloween";
    public const string robot2halloween = "Robot2Halloween";
    public const string robot3halloween = "Robot3Halloween";
    public const string robot4halloween = "Robot4Halloween";
    public const string robot5halloween = "Robot5Halloween";

    public static int getCash()
    {
        // Returns 0 before any cash has been stored.
        return PlayerPrefs.GetInt(Cash, 0);
    }

    public static void SetCash(int amount)
    {
        PlayerPrefs.SetInt(Cash, amount);
    }

    public static void AddCash(int amount)
    {
        // Reads, adds and writes back, and a negative amount subtracts. Example: with 1200 stored,
        // AddCash(-500) stores 700.
        SetCash(getCash() + amount);
    }
}
