using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void J1_OpenMenu_FirstVisitFillsEnergyAndLaterVisitsShowTheStoredBars()
    {
        Load("MainMenu");
        Assert.Equal(6, Pref(MyGameConstants.EnergyBars));
        Assert.Equal(1f, Get<UnityEngine.UI.Image>("Canvas/Main Menu/Energy").fillAmount);
        Assert.True(Shown("Canvas/Loading"));
        Assert.False(Shown("Canvas/Store/Dialogue/Cards/God Mode"));
        Assert.True(Shown("Canvas/Main Menu/MM_Buttons/Remove Ads"));
        Run("wait 5.1");
        Assert.False(Shown("Canvas/Loading"));

        PlayerPrefs.SetInt(MyGameConstants.EnergyBars, 3);
        PlayerPrefs.SetInt(MyGameConstants.EnergyGetter, 1);
        PlayerPrefs.SetInt(MyGameConstants.XP, 420);
        PlayerPrefs.SetInt(MyGameConstants.unlockedLevelPref, 6);
        PlayerPrefs.SetInt("RemoveAds", 1);
        Load("MainMenu");
        Assert.Equal(0.5f, Get<UnityEngine.UI.Image>("Canvas/Main Menu/Energy").fillAmount);
        Assert.True(Shown("Canvas/Energy Dialogue"));
        Assert.Equal(0, Pref(MyGameConstants.EnergyGetter));
        Assert.False(Shown("Canvas/Main Menu/MM_Buttons/Remove Ads"));
        Assert.False(Shown("Canvas/Main Menu/Halloween Mode/Lock"));
        Assert.Equal("420", Get<UnityEngine.UI.Text>("Canvas/Main Menu/Coins").text);
    }
}
