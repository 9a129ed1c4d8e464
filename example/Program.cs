/*
 * Plays the game headlessly from a fresh temp data folder through to the end of level 1, printing
 * what each screen shows. The stored name and gender are set before the first scene loads. Host
 * then advances frames and presses buttons in the order the scenes need: the loading bar and its
 * fade, the main menu's wait for a server date, the level select, level 1's mission panel, and the
 * run itself until the level-complete flag is raised.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game from its start as a returning player whose name and gender are given
/// (arguments: name, then male or female), on a fresh data folder, and prints what each screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset(Directory.CreateTempSubdirectory("ballrunner").FullName);
        PlayerPrefs.SetString("playerName", args.Length > 0 ? args[0] : "Alex");
        PlayerPrefs.SetString("playerGender", args.Length > 1 ? args[1] : "male");
        LoadingScreen loading = Host.Load();
        loading.gameObject.SendMessage("HintRandomiser");
        Console.WriteLine("Loading bar full; hint: " + loading.hintText.text + "; " + loading.tapscreenText.GetComponent<Text>().text);
        Host.TapThrough(loading);

        MainMenuGUI menu = GameObject.Find("MainMenu").GetComponent<MainMenuGUI>();
        // Waits up to 300 frames, 10 ms apart (about 3 s), for the menu to get a server date.
        // default(DateTime) means no date has arrived yet; the loop ends early once one does, and
        // the print below shows "no answer" if none came.
        for (int i = 0; i < 300 && menu.GetCurrentDateTime() == default(DateTime); i++)
        {
            Host.Frames(1);
            Thread.Sleep(10);
        }
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Coins: " + menu.TotalCoinsMainMenu.text + ", avatar: " + menu.playerImage.sprite.name);
        Console.WriteLine("Server date: " + (menu.GetCurrentDateTime() == default(DateTime) ? "no answer" : menu.GetCurrentDateTime().ToString("yyyy-MM-dd HH:mm")));
        Console.WriteLine("Dev console: " + menu.dev.console.text.Trim());

        LevelGUI levels = Host.ToLevels();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", page " + levels.pager.text + ", stars " + levels.starCounter.text + ", coins " + levels.coinCounter.text);
        Console.WriteLine("Player: " + levels.playerName.text + ", level " + levels.playerLevel.text + ", exp " + levels.playerExp.text);
        // Level 1's button is named "1". Its listener stores that name as the selected level and
        // then shows the mission panel.
        Host.Press("1");
        MissionController mission = GameObject.Find("MissionPanel").GetComponent<MissionController>();
        Console.WriteLine(mission.levelText.text + ": " + mission.missionAText.text + " / " + mission.missionBText.text + " / " + mission.missionCText.text);

        Host.Press("BtnPlayLevel");
        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The finish stands at z = 200 and Host moves the player one unit a frame, so the run
        // takes about 200 frames; 400 is only the cap.
        for (int i = 0; i < 400 && !gm.panelAnim.GetBool("showLevelComplete"); i++)
            Host.Frames(1);
        Host.Frames(2);
        LevelComplete complete = GameObject.Find("LevelComplete").GetComponent<LevelComplete>();
        Console.WriteLine(complete.levelText.text + ", " + complete.playerExpGained.text + ", " + complete.playerLevel.text + ", exp " + complete.playerExp.text);
        Console.Write("Stars:");
        foreach (GameObject star in complete.stars)
            Console.Write(" " + star.GetComponent<Image>().sprite.name);
        Console.WriteLine();
    }
}
