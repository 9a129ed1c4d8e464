using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state (PlayerPrefs, the scene, the data folder) is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game on a fresh data folder, with the example's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("ballrunner-test").FullName;

    protected GameTest()
    {
        Host.Reset(data);
        // A new process starts these counters at zero; the game keeps them across scenes.
        new MissionConstructor().SetQuestCount(0);
        new Quests("", false, "", false, "", false, false, 0).GetQuest().Clear();
        new CoinUI().ResetCoinCount();
        PlayerPrefs.SetString("playerName", "Alex");
        PlayerPrefs.SetString("playerGender", "female");
    }

    public void Dispose()
    {
        Directory.Delete(data, true);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>From LoadingScene, tapped through to the main menu.</summary>
    protected static MainMenuGUI ToMenu()
    {
        Host.TapThrough(Host.Load());
        return Find<MainMenuGUI>("MainMenu");
    }
}
