/*
 * Checks the two ways of earning rewards outside a level: the daily prize, kept in PlayerPrefs
 * under a balance key and the date and day of the last claim, and the shop's rewarded ad, whose
 * outcome is set on the Advertisement object before each press.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void DailyPrizeIsClaimedOnceADayIntoTheRewardBalance()
    {
        ToMenu();
        Host.Press("BtnDailyReward");
        Host.Press("BtnClaim");
        Assert.Equal(50, PlayerPrefs.GetInt("MY_REWARD_KEY"));
        Host.Press("BtnClaim");
        // A second claim on the same day leaves the balance at the first day's 50.
        Assert.Equal(50, PlayerPrefs.GetInt("MY_REWARD_KEY"));
    }

    [Fact]
    public void ANewDayClaimsTheNextDaysPrizeOnTopOfTheSavedBalance()
    {
        ToMenu();
        Host.Press("BtnDailyReward");
        Host.Press("BtnClaim");
        // Moving the last claim back a day allows a new claim: the day-2 prize of 100 is added to
        // 50.
        PlayerPrefs.SetString("DailyRewardsLastClaim", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Host.Press("BtnClaim");
        Assert.Equal(150, PlayerPrefs.GetInt("MY_REWARD_KEY"));
        Assert.Equal(2, PlayerPrefs.GetInt("DailyRewardsLastDay"));
    }

    [Fact]
    public void ADisabledIntegrationNoLongerReceivesClaims()
    {
        ToMenu();
        GameObject.Find("DailyRewardsIntegration").SetActive(false);
        Host.Press("BtnDailyReward");
        Host.Press("BtnClaim");
        // With the integration object inactive, a claim writes nothing.
        Assert.Equal(0, PlayerPrefs.GetInt("MY_REWARD_KEY", 0));
    }

    [Fact]
    public void AFullyWatchedAdPaysTheStoresReward()
    {
        MainMenuGUI menu = ToMenu();
        Host.Press("BtnShop");
        Host.Press("BtnWatchAd");
        menu.pData.LoadData();
        // Only a finished ad pays, here 50 coins into the saved player data.
        Assert.Equal(50, menu.pData.UpdateCoin);
    }

    [Fact]
    public void ASkippedFailedOrMissingAdPaysNothing()
    {
        MainMenuGUI menu = ToMenu();
        Host.Press("BtnShop");
        Advertisement.result = ShowResult.Skipped;
        Host.Press("BtnWatchAd");
        Advertisement.result = ShowResult.Failed;
        Host.Press("BtnWatchAd");
        Advertisement.result = ShowResult.Finished;
        Advertisement.ready = false;
        Host.Press("BtnWatchAd");
        menu.pData.LoadData();
        Assert.Equal(0, menu.pData.UpdateCoin);
    }
}
