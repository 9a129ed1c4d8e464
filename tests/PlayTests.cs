/*
 * Plays levels end to end: Play goes from the loading scene through the level select into a level,
 * and RunTo steps frames until the rolling player passes a z position, so each check happens at a
 * known point of the track. Goal flags, stars, coins, stats and experience are then read back from
 * the PlayerData object of whatever scene is active. Reading a counter is done by adding zero to
 * it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>From the start to the chosen level's first frame; setup runs on the level select's data.</summary>
    static GameObject Play(int level, Action<PlayerDataController> setup = null)
    {
        ToMenu();
        PlayerDataController pData = Host.ToLevels().pData;
        if (setup != null)
            setup(pData);
        Host.Press(level.ToString());
        Host.Press("BtnPlayLevel");
        Host.Frames(1);
        return GameObject.Find("Player");
    }

    /// <summary>Rolls until the player is at z, then one more frame for the scripts to see it.</summary>
    static void RunTo(GameObject player, float z)
    {
        // Gives up after 400 frames, and always steps one extra frame so scripts that react to the
        // position have run.
        for (int i = 0; i < 400 && player.transform.position.z < z; i++)
            Host.Frames(1);
        Host.Frames(1);
    }

    static PlayerDataController Data()
    {
        return Find<PlayerDataController>("PlayerData");
    }

    static string[] Goals(int level)
    {
        // The getter is zero-based while SetMissionLevelProgress is one-based, hence level - 1.
        return Data().GetMissionLevelProgress(level - 1);
    }

    [Fact]
    public void CoinsAreCountedGoalsGiveStarsAndTheCameraFollows()
    {
        GameObject player = Play(1);
        Text hud = Find<Text>("Score_Coin");
        RunTo(player, 76);
        // By z 76 nineteen coins are taken and no goal is done yet; the twentieth, by z 80,
        // completes goal A and gives the first star.
        Assert.Equal("19", hud.text);
        Assert.Equal(new[] { "False", "False", "False", "False" }, Goals(1));
        RunTo(player, 80);
        Assert.Equal("20", hud.text);
        Assert.Equal("20", GameObject.Find("/Canvas/Panels/LevelComplete/SettingUI/CoinUI/CoinText").GetComponent<Text>().text);
        Assert.Equal("True", Goals(1)[0]);
        Assert.Equal(1, Data().UpdateStars);
        // The camera keeps an offset of (0, 2, -5) from the player.
        Assert.Equal(player.transform.position + new Vector3(0f, 2f, -5f), Find<FollowPlayer>("Main Camera").transform.position);

        RunTo(player, 100);
        Assert.Equal("True", Goals(1)[1]);
        RunTo(player, 200);
        Host.Frames(1);
        // At the end of the track all four flags are true and three stars are held; the extra
        // frames check that the stars are not added again.
        Assert.Equal(new[] { "True", "True", "True", "True" }, Goals(1));
        Assert.Equal(3, Data().UpdateStars);
        Host.Frames(3);
        Assert.Equal(3, Data().UpdateStars);
    }

    [Fact]
    public void DoubleCoinsAddTheSavedValueAndShowTheRoundedTotal()
    {
        PlayerPrefs.SetString("use2xCoins", "true");
        PlayerPrefs.SetString("activateDoubleCoin", "true");
        // The double value is saved through the level select's data so the level reads 1.5 per
        // coin.
        GameObject player = Play(1, pData => { pData.LoadData(); pData.PlayerDoubleValue = 1.5f; pData.SaveData(); });
        RunTo(player, 4);
        Assert.Equal("2", Find<Text>("Score_Coin").text);
        RunTo(player, 12);
        Assert.Equal("4", Find<Text>("Score_Coin").text);
        Assert.Equal(4, player.GetComponent<CoinUI>().GetCoinScore());

        // A coin counted plainly in between is kept when doubling goes on again: 4 + 1 + 2.
        PlayerPrefs.SetString("activateDoubleCoin", "false");
        RunTo(player, 16);
        PlayerPrefs.SetString("activateDoubleCoin", "true");
        RunTo(player, 20);
        Assert.Equal(7, player.GetComponent<CoinUI>().GetCoinScore());
    }

    [Fact]
    public void TypeTwoCountsJumpsUsedAndThirtyFiveCoins()
    {
        GameObject player = Play(2, pData => pData.UpdatePowerups("Jump", 3));
        // With three jumps owned, the first press alone does not complete goal B; the second does
        // after a frame, leaving one jump.
        Host.Press("BtnJump");
        Assert.Equal("False", Goals(2)[1]);
        Host.Press("BtnJump");
        Host.Frames(1);
        Assert.Equal("True", Goals(2)[1]);
        Assert.Equal(1, Data().UpdatePowerups("Jump", 0));
        RunTo(player, 136);
        // Level 2's coin goal needs 35 coins, reached between z 136 and z 140.
        Assert.Equal("False", Goals(2)[0]);
        RunTo(player, 140);
        Assert.Equal("True", Goals(2)[0]);
    }

    [Fact]
    public void TypeThreeNeedsNoAbilityAtAllAndTypeFourNoSpecialOne()
    {
        GameObject player = Play(3, pData => { pData.UpdatePowerups("Phase", 1); pData.UpdatePowerups("Missile", 1); });
        // Using any ability fails level 3's goal B.
        Host.Press("BtnPhase");
        RunTo(player, 200);
        Host.Frames(1);
        Assert.Equal(new[] { "True", "False", "True", "False" }, Goals(3));

        Host.Press("BtnMenu");
        player = Play(4);
        Host.Press("BtnMissile");
        Host.Press("BtnPhase");
        RunTo(player, 200);
        Host.Frames(1);
        Assert.Equal("False", Goals(4)[1]);
        // On level 4 a special ability fails goal B, and both presses add to the Powerups stat.
        Assert.Equal(2, Data().UpdateStats("Powerups", 0));

        Host.Press("BtnMenu");
        // The Phase powerup used up on level 3 is given back before level 8, where using only
        // Phase keeps goal B.
        Data().UpdatePowerups("Phase", 1);
        player = Play(8);
        Host.Press("BtnPhase");
        RunTo(player, 200);
        Host.Frames(1);
        Assert.Equal("True", Goals(8)[1]);
    }

    [Fact]
    public void LevelCompletePaysTheRunAndShowsExperienceAndStars()
    {
        GameObject player = Play(1, pData => { pData.UpdatePlayerCoins(7); pData.UpdateCurrentExp = 100; pData.SaveData(); });
        RunTo(player, 200);
        Host.Frames(1);

        PlayerDataController pData = Data();
        pData.LoadData();
        // Coins are the saved 7 plus the run's 40, and the coin stat counts just the run's 40.
        Assert.Equal((47, 40, 1), (pData.UpdateCoin, pData.StatCoinUpdate, pData.UpdateStats("Wins", 0)));
        // 100 experience plus 400 gained passes level 1's 400 and leaves 100 toward level 2's 403.
        Assert.Equal((2, 100), (pData.CurrentPlayerLevel, pData.UpdateCurrentExp));
        Assert.True(Find<GameManager>("GameManager").panelAnim.GetBool("showLevelComplete"));
        LevelComplete complete = Find<LevelComplete>("LevelComplete");
        Assert.Equal(("LEVEL 1 COMPLETE", "LVL. 2", "Experience Gained: 400", "100/403"), (complete.levelText.text, complete.playerLevel.text, complete.playerExpGained.text, complete.playerExp.text));
        Assert.Equal(100f / 403f, complete.expSlider.value);
        Assert.All(complete.stars, star => Assert.Equal("star_full", star.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void LevelFailHalvesTheCoinsCountsALossAndTaunts()
    {
        GameObject player = Play(1, pData => pData.SetMissionLevelProgress(1, 1, true));
        LevelFail fail = Find<LevelFail>("FailLevel");
        // The fail panel shows one full star because one goal was already done.
        Assert.Equal(new[] { "star_full", "star_empty", "star_empty" }, fail.stars.Select(star => star.GetComponent<Image>().sprite.name));
        string taunt = Find<Insults>("FailLevel").insult.text;
        Assert.NotEmpty(taunt);

        RunTo(player, 36);
        // Steering sideways at z 36 ends the run in a fail before z 40.
        Host.Steer(2f);
        RunTo(player, 40);
        Assert.Equal("4", Find<Text>("Score_Coin").text);
        Assert.Equal("4", GameObject.Find("/Canvas/Panels/FailLevel/FailUI/Coins/CoinText").GetComponent<Text>().text);
        Assert.True(Find<GameManager>("GameManager").panelAnim.GetBool("showLevelFail"));
        PlayerDataController pData = Data();
        pData.LoadData();
        // The HUD, the fail panel and the saved coins all agree on 4, and a loss is counted with
        // no win.
        Assert.Equal((4, 1, 0), (pData.UpdateCoin, pData.UpdateStats("Loss", 0), pData.UpdateStats("Wins", 0)));

        Host.Press("BtnQuit");
        Assert.True(Application.quitRequested);
        Host.Press("BtnRestart");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Engine.LoadScene("1");
        Host.Frames(1);
        // Reloading the level picks a different taunt.
        Assert.NotEqual(taunt, Find<Insults>("FailLevel").insult.text);
    }

    [Fact]
    public void MenuButtonReturnsFromTheLevelToTheMainMenu()
    {
        Play(1);
        Host.Press("BtnMenu");
        Assert.Equal("WelcomeGUI", SceneManager.GetActiveScene().name);
    }
}
