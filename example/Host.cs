using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine stand-in as Unity's player would: frames, taps on buttons, and a plain physics
/// that rolls the player along the track and delivers each contact as OnTriggerEnter.
/// </summary>
public static class Host
{
    /// <summary>Track units a frame.</summary>
    public const float Speed = 1f;

    private static GameObject rolling;
    private static bool stopped;

    /// <summary>A fresh run on the given data folder, with the example's scenes.</summary>
    public static void Reset(string dataPath)
    {
        Engine.Reset(dataPath);
        Engine.BuildScene = Scenes.Build;
        Engine.BuildIndex = Scenes.BuildIndex();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Roll();
            Engine.Step();
        }
    }

    /// <summary>LoadingScene's frames until its bar is full.</summary>
    public static LoadingScreen Load()
    {
        Engine.LoadScene("LoadingScene");
        LoadingScreen loading = GameObject.Find("LoadingScene").GetComponent<LoadingScreen>();
        while (loading.slider.value < 1f || !loading.tapscreenText.activeSelf)
            Frames(1);
        return loading;
    }

    /// <summary>Taps until the fade starts, delivers the fade's end, and runs the next scene's first frame.</summary>
    public static void TapThrough(LoadingScreen loading)
    {
        while (loading.fadeAnimation.GetInteger("FadeOut") == 0)
        {
            Engine.Tap();
            Frames(1);
        }
        loading.gameObject.SendMessage("OnFadeComplete", "WelcomeGUI");
        Frames(2);
    }

    /// <summary>From the main menu to the level select, once its missions are made.</summary>
    public static LevelGUI ToLevels()
    {
        Press("BtnPlay");
        while (PlayerPrefs.GetInt("MissionCreated") == 0)
            Frames(1);
        Frames(1);
        return GameObject.Find("LevelSelect").GetComponent<LevelGUI>();
    }

    /// <summary>A tap on an active button, then the frame it lands in.</summary>
    public static void Press(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        Frames(1);
    }

    /// <summary>Moves the player to another lane; obstacles stand in lane x = 2.</summary>
    public static void Steer(float x)
    {
        GameObject.Find("Player").transform.position.x = x;
    }

    private static void Roll()
    {
        GameObject player = GameObject.Find("Player");
        if (player != rolling)
        {
            // A new level: the player starts rolling after its first frame.
            rolling = player;
            stopped = false;
            return;
        }
        if (player == null || stopped)
            return;
        Vector3 position = player.transform.position;
        float from = position.z;
        position.z += Speed;
        foreach (GameObject prop in Scenes.Track)
        {
            Vector3 at = prop.transform.position;
            if (!prop.activeInHierarchy || at.z <= from || at.z > position.z || System.Math.Abs(at.x - position.x) >= 1f)
                continue;
            if (prop.tag != "Coins")
            {
                position.z = at.z;
                stopped = true;
            }
            player.transform.position = position;
            player.SendMessage("OnTriggerEnter", prop.GetComponent<Collider>());
        }
        player.transform.position = position;
    }
}
