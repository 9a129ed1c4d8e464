using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementsTests : GameTest
{
    /// <summary>A returning player's menu, on data saved by the game after the missions were built.</summary>
    static AchievementsController MenuWith(Action<PlayerDataController> setup)
    {
        ToMenu();
        PlayerDataController pData = Host.ToLevels().pData;
        setup(pData);
        pData.SaveData();
        Host.Press("BtnMenu");
        Host.Frames(1);
        return Find<AchievementsController>("Achievements");
    }

    static void Veteran(PlayerDataController pData)
    {
        pData.SetMissionLevelProgress(5, 2, true);
        pData.SetMissionLevelProgress(10, 2, true);
        pData.UpdateStats("Loss", 55);
        pData.UpdateStars = 42;
        pData.StatCoinUpdate = 120;
        pData.CurrentPlayerLevel = 12;
    }

    static InboxIO Inbox()
    {
        return Find<InboxIO>("Inbox");
    }

    [Fact]
    public void EachTierReachedIsMarkedAndRewardedOnceAndShown()
    {
        AchievementsController ach = MenuWith(Veteran);
        string[] expected = { "Reward for beating level 5!", "Reward for beating level 10!", "Reward for achieving 15 stars", "Reward for achieving 25 stars", "Reward for achieving 40 stars", "More coins.. for collecting coins!", "Congrats! You've failed 50 times. Try Harder!", "Reward for reaching Player Level 10!" };
        Assert.Equal(expected, Inbox().GetMessages());
        Assert.Equal(new[] { 15, 45, 15, 30, 75, 10, 50, 50 }, Inbox().GetRewards());
        Assert.Equal(new[] { true, true, false }, ach.io.GetAchievements(1));
        Assert.Equal(new[] { true, false, false, false }, ach.io.GetAchievements(7));

        Assert.Equal(("Beat 15th level", "Get 50 stars", "150", "Collect 500 coins", "25"), (ach.levelText.text, ach.starText.text, ach.starRewardText.text, ach.coinText.text, ach.coinRewardText.text));
        Assert.Equal(("Fail 100 times", "100", "Reach Player Level 25", "75", "50"), (ach.failText.text, ach.failRewardText.text, ach.pLevelText.text, ach.pLevelRewardText.text, ach.purchaseRewardText.text));
        Assert.Equal(0.8f, ach.starProgress.value, 4);

        Host.Press("BtnAchievements");
        Host.Press("BtnCheckAchievements");
        Assert.Equal(expected.Length, Inbox().GetMessages().Length);
        Assert.False(ach.achievementsPanel.activeSelf);

        Find<AchievementsIO>("Achievements").ShowAchievements();
        Assert.True(ach.achievementsPanel.activeSelf);
        Host.Press("BtnHideAchievements");
        Assert.False(ach.achievementsPanel.activeSelf || ach.dimScreenPanel.activeSelf || ach.shopAnim.GetBool("showAchPanel"));
    }

    [Fact]
    public void LevelCategoryShowsTheNextRewardThenItsCompletionImage()
    {
        AchievementsController ach = MenuWith(pData => pData.SetMissionLevelProgress(5, 2, true));
        Assert.Equal(("Beat 10th level", "45"), (ach.levelText.text, ach.levelRewardText.text));
        Assert.False(ach.levelCompImage.gameObject.activeSelf);

        PlayerDataController pData = Find<PlayerDataController>("PlayerData");
        pData.SetMissionLevelProgress(10, 2, true);
        pData.SetMissionLevelProgress(15, 2, true);
        ach.ForceAchievementCheck();
        Assert.Equal("Congratulations", ach.levelText.text);
        Assert.Equal(1f, ach.levelProgress.value);
        Assert.True(ach.levelCompImage.gameObject.activeSelf);
        Assert.False(ach.levelRewardText.gameObject.activeSelf);
        Assert.Equal(new[] { 15, 45, 90 }, Inbox().GetRewards());
    }

    [Fact]
    public void PurchasesAreCheckedEachFrameAndNameTheirTier()
    {
        AchievementsController ach = MenuWith(pData => { });
        Find<PlayerDataController>("PlayerData").UpdateStats("Purchases", 200);
        Host.Frames(1);
        Assert.Equal(new[] { "Reward for making 20 purchases", "Reward for making 50 purchases", "Reward for making 100 purchases", "Reward for making 200 purchases" }, Inbox().GetMessages());
        Assert.Equal(new[] { 50, 100, 200, 350 }, Inbox().GetRewards());
        Host.Frames(1);
        Assert.Equal("Congratulations!", ach.purchaseText.text);
        Assert.True(ach.purchaseCompImage.gameObject.activeSelf);
    }

    [Fact]
    public void CollectedCoinsAreCheckedOnlyWhileTheInboxIsOpenAndTheTutorialOnACheck()
    {
        AchievementsController ach = MenuWith(pData => { });
        PlayerDataController pData = Find<PlayerDataController>("PlayerData");
        pData.LoadData();
        pData.StatCoinUpdate = 100;
        pData.SaveData();
        Host.Frames(2);
        Assert.Empty(Inbox().GetMessages());
        Host.Press("BtnInbox");
        Assert.Equal(new[] { 10 }, Inbox().GetRewards());

        PlayerPrefs.SetInt("tutorialCompleted", 4);
        ach.ForceAchievementCheck();
        Assert.True(ach.io.GetTutorialAchievement());
        Assert.Equal(new[] { 10, 25 }, Inbox().GetRewards());
        Assert.Equal("Tutorial Completed!", ach.tutorialText.text);
    }

    [Fact]
    public void InboxListsRewardsAndClaimingOnePaysAndRemovesIt()
    {
        MenuWith(Veteran);
        InboxController inbox = GameObject.Find("MainMenu").transform.Find("InboxPanel").GetComponent<InboxController>();
        Host.Press("BtnInbox");
        Transform rows = inbox.inboxPanel.transform;
        Assert.Equal(8, rows.childCount);
        Assert.Equal(("Reward for beating level 5!", "15"), (rows.GetChild(0).Find("RewardMessage").GetComponent<Text>().text, rows.GetChild(0).Find("PrizeText").GetComponent<Text>().text));

        int coins = inbox.pData.UpdateCoin;
        Host.Press("BtnAcceptReward");
        inbox.pData.LoadData();
        Assert.Equal(coins + 15, inbox.pData.UpdateCoin);
        Assert.Equal(7, Inbox().GetMessages().Length);
        Assert.DoesNotContain("Reward for beating level 5!", Inbox().GetMessages());
        Assert.Equal(7, rows.childCount);
        Assert.Equal("Reward for beating level 10!", rows.GetChild(0).Find("RewardMessage").GetComponent<Text>().text);

        Host.Press("BtnCloseInbox");
        Assert.False(inbox.gameObject.activeSelf || inbox.dimUIPanel.activeSelf || inbox.shopAnim.GetBool("showInboxPanel"));
    }

    [Fact]
    public void NewRewardsShowOnceTheInboxIsOpenWithoutRepeatingTheRowsShown()
    {
        MenuWith(pData => pData.SetMissionLevelProgress(5, 2, true));
        Host.Press("BtnInbox");
        Find<PlayerDataController>("PlayerData").UpdateStats("Purchases", 20);
        Host.Frames(1);
        Host.Press("BtnInbox");
        Transform rows = GameObject.Find("Rows").transform;
        Assert.Equal(2, rows.childCount);
        Assert.Equal("Reward for making 20 purchases", rows.GetChild(rows.childCount - 1).Find("RewardMessage").GetComponent<Text>().text);
    }
}
