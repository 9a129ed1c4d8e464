/*
 * Checks the loading scene: whether it marks a first launch by the presence of saved player data,
 * its tap prompt and hints, and where a tap leads, depending on whether a player name is stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoadingBarFillsThenATapFadesToTheMenuMarkingAFirstLaunch()
    {
        LoadingScreen loading = Host.Load();
        // With no saved player file ToReset is written as 0, which the menu treats as a first
        // launch.
        Assert.Equal(0, PlayerPrefs.GetInt("ToReset", -1));
        Assert.True(loading.tapscreenText.activeSelf);

        loading.gameObject.SendMessage("HintRandomiser");
        string first = loading.hintText.text;
        loading.gameObject.SendMessage("HintRandomiser");
        Assert.Contains(first, loading.hints);
        // A new hint is always taken from the hint list and differs from the last one.
        Assert.NotEqual(first, loading.hintText.text);

        Host.TapThrough(loading);
        Assert.Equal("WelcomeGUI", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SavedPlayerDataMeansNoFirstLaunch()
    {
        new PlayerDataController().SaveData();
        Host.Load();
        Assert.Equal(1, PlayerPrefs.GetInt("ToReset"));
    }

    [Fact]
    public void APlayerWithNoNameIsSentToSignup()
    {
        // Deleting every preference removes the player name, so a tap leads to Signup instead of
        // the menu.
        PlayerPrefs.DeleteAll();
        Host.TapThrough(Host.Load());
        Assert.Equal("Signup", SceneManager.GetActiveScene().name);
    }
}
