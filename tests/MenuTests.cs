/*
 * Checks the main menu scene: the first-launch reset, recreation of missing save files, the coin
 * and avatar display, the panel buttons, difficulty, the developer tools, help pages and the
 * menu's date request over HTTP. The date tests route every HttpClient through a proxy on a local
 * port, either a served one or a closed one, so that whether the request succeeds depends only on
 * the test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchResetsThePlayerAchievementsInboxAndMissions()
    {
        // Set beforehand so the test can see the first launch clear it.
        PlayerPrefs.SetInt("MissionCreated", 1);
        ToMenu();
        Host.Frames(1);

        PlayerDataController pData = Find<PlayerDataController>("PlayerData");
        // With no save file the menu resets the player to level 1 with no experience or coins,
        // clears achievements and inbox, and marks ToReset as 1 so later loads skip the reset.
        Assert.Equal(1, pData.CurrentPlayerLevel);
        Assert.Equal(0, pData.UpdateCurrentExp);
        Assert.Equal(0, pData.UpdateCoin);
        Assert.Equal(new[] { false, false, false }, Find<AchievementsIO>("Achievements").GetAchievements(1));
        Assert.Empty(Find<InboxIO>("Inbox").GetMessages());
        Assert.Equal(0, PlayerPrefs.GetInt("MissionCreated"));
        Assert.Equal(1, PlayerPrefs.GetInt("ToReset"));

        Engine.LoadScene("WelcomeGUI");
        Host.Frames(1);
        // On the second load the debug console holds exactly this one line.
        Assert.Equal("All Classes load - Good to go!\n", Find<DevConsole>("DebugConsole").console.text);
    }

    [Fact]
    public void SaveFilesMissingAtTheirFirstReadAreWrittenAndReadAgain()
    {
        ToMenu();
        // The player file is deleted after the menu has read it once; two loads follow, and the
        // second still finds a level-1 player.
        File.Delete(data + "/playerData.cat");
        PlayerDataController pData = Find<PlayerDataController>("PlayerData");
        pData.LoadData();
        pData.LoadData();
        Assert.Equal(1, pData.CurrentPlayerLevel);

        File.Delete(data + "/playerAchievements.cat");
        Engine.LoadScene("WelcomeGUI");
        Host.Frames(1);
        Assert.Equal(new[] { false, false, false }, Find<AchievementsIO>("Achievements").GetAchievements(1));
    }

    [Fact]
    public void MenuShowsTheSavedCoinsAndTheAvatarByGender()
    {
        MainMenuGUI menu = ToMenu();
        // The avatar sprite is chosen by the "playerGender" preference set in the base class, and
        // a reload picks up a changed value.
        Assert.Equal("female", menu.playerImage.sprite.name);
        menu.pData.UpdatePlayerCoins(75);
        Host.Frames(1);
        Assert.Equal("75", menu.TotalCoinsMainMenu.text);

        PlayerPrefs.SetString("playerGender", "male");
        Engine.LoadScene("WelcomeGUI");
        Host.Frames(1);
        Assert.Equal("male", Find<MainMenuGUI>("MainMenu").playerImage.sprite.name);
    }

    [Fact]
    public void PanelsOpenFromTheirButtonsAndPlayGoesToLevelSelect()
    {
        MainMenuGUI menu = ToMenu();
        Animator anim = menu.GetComponent<Animator>();
        menu.statsPanel.SetActive(true);

        Host.Press("BtnShop");
        // Opening the shop also shows the dim panel, sets its animator flag and closes the stats
        // panel; a second press closes it.
        Assert.True(menu.panels[2].activeSelf && menu.dimPanel.activeSelf && anim.GetBool("showShopPanel"));
        Assert.False(menu.statsPanel.activeSelf);
        Host.Press("BtnShop");
        Assert.False(menu.panels[2].activeSelf);
        Host.Press("BtnAchievements");
        Assert.True(menu.panels[3].activeSelf && anim.GetBool("showAchPanel"));
        menu.ShowPanel(4);
        Assert.True(anim.GetBool("showInboxPanel"));

        Host.Press("BtnHelp");
        Assert.True(menu.panels[4].activeSelf);
        // Help hides the shop, the achievements panel and the dim panel.
        Assert.False(menu.panels[2].activeSelf || menu.panels[3].activeSelf || menu.dimPanel.activeSelf);
        Host.Press("BtnDev");
        Host.Press("BtnDailyReward");
        Host.Press("BtnStats");
        // The developer panel, the reward panel and the stats panel open without closing one
        // another.
        Assert.True(menu.panels[7].activeSelf && menu.rewardPanel.activeSelf && menu.statsPanel.activeSelf);
        Host.Press("BtnStats");
        Assert.False(menu.statsPanel.activeSelf);

        Host.Press("BtnPlay");
        Assert.Equal("Levels", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DifficultySetsTheForwardForceAndIsReadBack()
    {
        MainMenuGUI menu = ToMenu();
        Host.Press("BtnSettings");
        Host.Press("BtnEasy");
        // Easy is 3500 force and level 1, medium 6000 and level 2.
        Assert.Equal((3500f, 1), (menu.GetForwardForce(), menu.GetDifficulty()));
        Host.Press("BtnMedium");
        Assert.Equal((6000f, 2), (menu.GetForwardForce(), menu.GetDifficulty()));
        // A value above 3 is taken as hard: 7 gives force 8000 and is stored as 3.
        menu.SetDifficulty(7);
        Assert.Equal((8000f, 3), (menu.GetForwardForce(), PlayerPrefs.GetInt("difficultySetting")));
        Assert.Equal(3, menu.GetDifficulty());
    }

    [Fact]
    public void DevToolsRaiseTheLevelDeletePreferencesAndShowTheLog()
    {
        MainMenuGUI menu = ToMenu();
        Host.Press("BtnDev");
        Host.Press("BtnLevelUp");
        Host.Press("BtnLevelUp");
        // Each Level Up press is saved at once, so a reload reads level 3 from the starting level
        // 1.
        menu.pData.LoadData();
        Assert.Equal(3, menu.pData.CurrentPlayerLevel);

        menu.dev.Log("first");
        // A message logged with false is kept out of the console text.
        menu.dev.Log("hidden", false);
        menu.dev.Log("second");
        Assert.Equal("first\nsecond\n", menu.dev.console.text);

        Host.Press("BtnDeletePrefs");
        Assert.False(PlayerPrefs.HasKey("playerName") || PlayerPrefs.HasKey("ToReset"));
    }

    [Fact]
    public void HelpShowsOnePageWithItsTitleGreenAndReturns()
    {
        ToMenu();
        HelpGUI help = Find<HelpGUI>("MainMenu");
        Host.Press("BtnHelp");
        Host.Press("BtnPage2");
        // Page 2 is panel index 1; only it is shown, its title turns green and the others stay
        // dark grey.
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(help.helpPanels, page => page.activeSelf));
        Assert.Equal(new Color32(39, 220, 149, 255), (Color32)help.helpTitles[1].color);
        Assert.Equal(new Color32(50, 50, 50, 255), (Color32)help.helpTitles[0].color);

        help.GoToMenu(4);
        Assert.DoesNotContain(true, Array.ConvertAll(help.helpPanels, page => page.activeSelf));

        PlayerPrefs.SetInt("tutorialCompleted", 4);
        Host.Press("BtnResetTutorial");
        // The default -1 would show if the key were deleted; resetting writes 0 instead.
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialCompleted", -1));
        help.dimPanel.SetActive(true);
        Host.Press("BtnHelpBack");
        Assert.False(help.helpPanel.activeSelf || help.dimPanel.activeSelf);
    }

    [Fact]
    public void MenuAsksTheServerForItsDate()
    {
        // Port 0 lets the system choose a free port; the server runs on a background thread, and
        // the default proxy sends the menu's HTTP request to it.
        TcpListener server = DateServer.Listen(0);
        new Thread(() => DateServer.Serve(server)) { IsBackground = true }.Start();
        HttpClient.DefaultProxy = new WebProxy("http://" + server.LocalEndpoint);

        MainMenuGUI menu = ToMenu();
        // Polls for at most 500 frames with 10 ms between them until the menu has stored a date.
        for (int i = 0; i < 500 && menu.GetCurrentDateTime() == default(DateTime); i++)
        {
            Host.Frames(1);
            Thread.Sleep(10);
        }
        Assert.InRange(DateTime.Now - menu.GetCurrentDateTime(), TimeSpan.Zero, TimeSpan.FromMinutes(2));
    }

    [Fact]
    public void WithoutAServerTheDateStaysDefaultAndTheMenuGoesOn()
    {
        // The listener is started only to get a free port and stopped at once, so connections to
        // it are refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        HttpClient.DefaultProxy = new WebProxy("http://" + closed.LocalEndpoint);
        closed.Stop();

        MainMenuGUI menu = ToMenu();
        // Waits, for at most 500 frames, until the engine has recorded an IndexOutOfRangeException
        // from the date request.
        for (int i = 0; i < 500 && Engine.Errors.Find(e => e is IndexOutOfRangeException) == null; i++)
        {
            Host.Frames(1);
            Thread.Sleep(10);
        }
        Assert.Equal(default(DateTime), menu.GetCurrentDateTime());
        // The menu still updates the coin display after the failed request.
        menu.pData.UpdatePlayerCoins(5);
        Host.Frames(1);
        Assert.Equal("5", menu.TotalCoinsMainMenu.text);
    }
}
