/*
 * Drives the level-select scene through the shared harness: reaching it from the menu, writing
 * mission progress through its PlayerDataController, then reloading the scene or pressing buttons
 * and checking what was rebuilt. The quest counter and quest list are cleared again before a
 * reload so the scene builds them the way a fresh process would.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// The number of level buttons over all pages of the level select.
    /// </summary>
    const int Levels = Scenes.Pages * Scenes.LevelsPerPage;

    [Fact]
    public void FirstVisitBuildsBlankMissionsThenALaterRunRebuildsThemFromSavedProgress()
    {
        ToMenu();
        LevelGUI gui = Host.ToLevels();
        PlayerDataController pData = gui.pData;
        // Each level's progress is four flags joined by dashes, all false on a first visit, and
        // the mission types start 1 2 3 4 and then repeat.
        Assert.Equal(Enumerable.Repeat("False-False-False-False", Levels), pData.GetLevelProgress().Take(Levels));
        Assert.Equal("1 2 3 4 1 ", pData.GetTypes().Substring(0, 10));
        Assert.True(gui.pages[0].activeSelf);
        Assert.False(gui.pages[1].activeSelf);
        Quests quests = Find<Quests>("Quests");
        Assert.Equal(Levels, quests.GetQuest().Count);

        // SetMissionLevelProgress takes a one-based level, so level 2 here is quest index 1 below.
        pData.SetMissionLevelProgress(2, 0, true);
        new MissionConstructor().SetQuestCount(0);
        quests.GetQuest().Clear();
        Engine.LoadScene("Levels");
        // Levels + 2 frames are stepped before the quests are checked, and the scene is expected
        // to have built one quest per level again.
        Host.Frames(Levels + 2);
        // The saved progress splits into one more entry than there are levels.
        Assert.Equal(Levels, Find<PlayerDataController>("PlayerData").GetLevelProgress().Length - 1);
        Assert.True(quests.GetQuest()[1].GetFirstComplete());
        Assert.False(quests.GetQuest()[0].GetFirstComplete());
    }

    [Fact]
    public void EachLevelButtonShowsTheStarImageForItsGoalsDone()
    {
        ToMenu();
        PlayerDataController pData = Host.ToLevels().pData;
        pData.SetMissionLevelProgress(1, 0, true);
        pData.SetMissionLevelProgress(1, 2, true);
        pData.SetMissionLevelProgress(3, 0, true);
        pData.SetMissionLevelProgress(3, 1, true);
        pData.SetMissionLevelProgress(3, 2, true);
        Engine.LoadScene("Levels");
        Host.Frames(1);

        // Each level button shows exactly one of its three star images, at index (goals done - 1),
        // and none when no goal is done: level 1 has two goals so index 1, level 3 has three so
        // index 2.
        bool[] Shown(string level) => Find<StarController>(level).stars.Select(star => star.activeSelf).ToArray();
        Assert.Equal(new[] { false, true, false }, Shown("1"));
        Assert.Equal(new[] { false, false, false }, Shown("2"));
        Assert.Equal(new[] { false, false, true }, Shown("3"));
    }

    [Fact]
    public void PlayerCardCountersAndPager()
    {
        MainMenuGUI menu = ToMenu();
        menu.pData.UpdatePlayerCoins(120);
        menu.pData.CurrentPlayerLevel = 3;
        menu.pData.UpdateCurrentExp = 204;
        menu.pData.UpdateStars = 7;
        menu.pData.SaveData();
        LevelGUI gui = Host.ToLevels();

        // Level 3 needs 408 experience, so 204 shows as "204/408" and fills the slider to 0.5.
        Assert.Equal(("Alex", "3", "204/408", "female"), (gui.playerName.text, gui.playerLevel.text, gui.playerExp.text, gui.playerImage.sprite.name));
        Assert.Equal(0.5f, gui.expSlider.value);
        Assert.Equal(("7", "120"), (gui.starCounter.text, gui.coinCounter.text));

        Assert.Equal("1/2", gui.pager.text);
        // The pager is clamped: Previous on page 1 and a second Next on page 2 leave it unchanged.
        Host.Press("BtnPrevious");
        Assert.Equal("1/2", gui.pager.text);
        Host.Press("BtnNext");
        Host.Press("BtnNext");
        Assert.Equal("2/2", gui.pager.text);
        Assert.True(gui.pages[1].activeSelf && !gui.pages[0].activeSelf);
        Host.Press("BtnPrevious");
        Assert.Equal("1/2", gui.pager.text);
        Assert.True(gui.pages[0].activeSelf && !gui.pages[1].activeSelf);
    }

    [Fact]
    public void MissionPanelShowsTheLevelsGoalsAndPowerupsThenPlaysIt()
    {
        ToMenu();
        PlayerPrefs.SetString("basicAbility", "Phase");
        PlayerPrefs.SetString("specialAbility", "Slow Time");
        PlayerPrefs.SetString("useMagnet", "true");
        Host.ToLevels().pData.SetMissionLevelProgress(3, 1, true);
        MissionController mission = Find<MissionController>("MissionPanel");

        Host.Press("3");
        Assert.Equal("STAGE 3", mission.levelText.text);
        // Level 3's goals are coins, no powerups and finishing; only goal B was marked done, so
        // only its image is green.
        Assert.Equal(("Collect 15 coins", "Beat level with no powerups", "Beat The Level!"), (mission.missionAText.text, mission.missionBText.text, mission.missionCText.text));
        Color32 red = new Color32(255, 95, 85, 255);
        Assert.Equal(new Color32(39, 220, 149, 255), (Color32)mission.missionBImage.color);
        Assert.NotEqual(new Color32(39, 220, 149, 255), (Color32)mission.missionAImage.color);
        // The chosen abilities are read from PlayerPrefs and map to the sprites "phase" and
        // "slow"; the magnet is shown because "useMagnet" is "true", the double-coin icon is
        // hidden because its key is unset.
        Assert.Equal(("phase", "slow"), (mission.basicImg.sprite.name, mission.specialImg.sprite.name));
        Assert.True(mission.magnetImg.activeSelf);
        Assert.False(mission.doubleImg.activeSelf);

        Host.Press("BtnBack");
        // Closing the panel turns the goal images back to red.
        Assert.Equal(red, (Color32)mission.missionBImage.color);
        Host.Press("BtnPlayLevel");
        Assert.Equal("3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuButtonReturnsToTheMainMenu()
    {
        ToMenu();
        Host.ToLevels();
        Host.Press("BtnMenu");
        Assert.Equal("WelcomeGUI", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResetProgressClearsStarsAndTheNextVisitBuildsBlankMissions()
    {
        ToMenu();
        PlayerDataController pData = Host.ToLevels().pData;
        pData.SetMissionLevelProgress(1, 0, true);
        pData.UpdateStars = 1;
        pData.SaveData();

        Find<Button>("BtnResetProgress").onClick.Invoke();
        pData.LoadData();
        // Resetting empties the saved progress and types, zeroes the stars and clears the
        // MissionCreated flag, so the next visit builds the missions again from blank.
        Assert.Equal(("", "", 0), (pData.GetProgress(), pData.GetTypes(), pData.UpdateStars));
        Assert.Equal(0, PlayerPrefs.GetInt("MissionCreated"));

        Host.Press("BtnMenu");
        Host.Frames(1);
        Host.ToLevels();
        string[] progress = Find<PlayerDataController>("PlayerData").GetLevelProgress();
        Assert.Equal(Enumerable.Repeat("False-False-False-False", Levels), progress.Take(Levels));
        Assert.Equal(0, Find<LevelGUI>("LevelSelect").pData.UpdateStars);
    }
}
