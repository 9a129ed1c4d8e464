/*
 * Runs the welcome menu. On the WelcomeGUI scene it preloads the Levels scene, fetches the server
 * time and sets the gender portrait. Whenever the ToReset key is 0, as after a fresh install, it
 * resets player, achievement, inbox and mission data once. After that, each frame on the welcome
 * scene reloads player data to refresh the coin label. Button handlers open and toggle panels,
 * raise the player level and choose a difficulty, which is kept both in a static force value and
 * in saved preferences.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MainMenuGUI : MonoBehaviour
{

    [Header("Class Variables")]

    public PlayerDataController pData;
    public AchievementsController aContr;
    public AchievementsIO achIO;
    public InboxIO inboxIO;
    public StatsGUI stats;
    public DevConsole dev;

    [Header("Local Variables")]

    public GameObject[] panels;
    public GameObject rewardPanel;
    public GameObject statsPanel;
    public GameObject dimPanel;
    public Image playerImage;
    public Sprite maleGender;
    public Sprite femaleGender;

    private static bool easyToggle = true;

    /// <summary>
    /// Static, so the force chosen here is still readable through GetForwardForce or directly after
    /// another scene loads.
    /// </summary>
    public static float ForwardForce;
    public static int TotalCoins;
    private static bool medToggle;
    private static bool hardToggle;
    private int difficulty;
    public Text TotalCoinsMainMenu;

    /// <summary>
    /// Stays at default(DateTime) until GetText has finished, so GetCurrentDateTime returns that
    /// default before then.
    /// </summary>
    private DateTime currentDateTime;

    AsyncOperation async;

    Animator shopAnim;

    /// <summary>
    /// Reads the reply as day-month-year/hour:minute. Splitting on '/' separates the date from the
    /// time, and '-' and ':' split their fields. The DateTime constructor then takes them in year,
    /// month, day order, with seconds fixed at 0.
    /// </summary>
    IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://gamehost.example/wp-content/uploads/2017/candlepin/getdate.php");
        yield return www.SendWebRequest();

        string datetime = www.downloadHandler.text;
        string[] current = datetime.Split('/');
        string[] date = current[0].Split('-');
        string[] time = current[1].Split(':');

        currentDateTime = new DateTime(Convert.ToInt32(date[2]), Convert.ToInt32(date[1]), Convert.ToInt32(date[0]), Convert.ToInt32(time[0]), Convert.ToInt32(time[1]), 0);

    }

    public DateTime GetCurrentDateTime()
    {
        return currentDateTime;
    }

    void Start()
    {

        // Preload the level scene only on the welcome screen
        if (SceneManager.GetActiveScene().name.Equals("WelcomeGUI"))
        {
            StartCoroutine(LoadLevelScene());
            StartCoroutine(GetText());

            // An unset or unrecognised gender value leaves the sprite as assigned in the
            // inspector.
            if (PlayerPrefs.GetString("playerGender").Equals("male"))
            {
                playerImage.sprite = maleGender;
            } else if (PlayerPrefs.GetString("playerGender").Equals("female"))
            {
                playerImage.sprite = femaleGender;
            }
        }

        // Jump becomes the basic ability only when none was saved; an existing choice is kept.
        if (!PlayerPrefs.HasKey("basicAbility"))
        {
            PlayerPrefs.SetString("basicAbility", "Jump");
        }

        // Resets the player, achievements, inbox and evaluations for missions. Runs after a fresh install.
        if (PlayerPrefs.GetInt("ToReset") == 0)
        {
            stats.ResetPlayer();
            achIO.ResetAchievements();
            achIO.ResetUpdateBool();
            inboxIO.ResetInbox();
            PlayerPrefs.SetInt("MissionCreated", 0);
            Debug.Log("Reset everything");
            PlayerPrefs.SetInt("ToReset", 1);
        }
        else
        {
            dev.Log("All Classes load - Good to go!");
        }

        // The Animator on this object drives the shop, achievement and inbox slide-ins in
        // ShowPanel.
        shopAnim = GetComponent<Animator>();
    }

    void Update()
    {

        // Once the reset has happened, this reloads saved data every frame so the coin label
        // follows changes made elsewhere.
        if (PlayerPrefs.GetInt("ToReset") == 1)
        {
            if (SceneManager.GetActiveScene().name.Equals("WelcomeGUI"))
            {
                pData.LoadData();

                TotalCoinsMainMenu.text = pData.UpdateCoin.ToString();
            }
        }

    }

    /// <summary>
    /// Loads Levels in the background but holds activation, so the scene is ready but not shown
    /// until ShowLevelPanel releases it.
    /// </summary>
    IEnumerator LoadLevelScene()
    {
        async = SceneManager.LoadSceneAsync("Levels");
        async.allowSceneActivation = false;
        yield return async;
    }

    public void ShowLevelPanel()
    {
        // Relies on the load started in Start, which happens only on the WelcomeGUI scene.
        async.allowSceneActivation = true;
    }

    public void ResetPlayerPrefs()
    {
        // Clears every saved key, including ToReset, so the next Start runs the full reset.
        PlayerPrefs.DeleteAll();
    }

    public void IncreasePlayerLevel()
    {
        // Loading first makes the increment apply to the stored level, and saving persists it.
        pData.LoadData();
        pData.CurrentPlayerLevel++;
        pData.SaveData();
    }

    public void ShowHelpPanel()
    {
        // SwitchPanels counts from 1, so 5 shows panels[4] and hides the rest.
        SwitchPanels(5);
    }


    public void ShowPanel(int index)
    {
        // Indices 2, 3 and 4 also set their Animator flag. Every index toggles its panel, turns on
        // the dim overlay and hides stats.
        if (index == 2)
        {
            shopAnim.SetBool("showShopPanel", true);
        }
        else if (index == 3)
        {
            shopAnim.SetBool("showAchPanel", true);
        }
        else if (index == 4)
        {
            shopAnim.SetBool("showInboxPanel", true);
        }

        panels[index].SetActive(!panels[index].activeSelf);
        dimPanel.SetActive(true);
        statsPanel.SetActive(false);
    }

    public void ShowDevPanel()
    {
        panels[7].SetActive(true);
    }

    public void ShowDailyRewardPanel()
    {
        rewardPanel.SetActive(true);
    }

    public void ShowStatsPanel()
    {
        statsPanel.SetActive(!statsPanel.activeSelf);
    }

    /// <summary>
    /// 1 and 2 pick their own forces. Any other value, including 0, falls to 8000 and saves setting
    /// 3.
    /// </summary>
    public void SetDifficulty(int level)
    {
        if (level == 1)
        {
            ForwardForce = 3500;
            PlayerPrefs.SetInt("difficultySetting", 1);
        }
        else if (level == 2)
        {
            ForwardForce = 6000;
            PlayerPrefs.SetInt("difficultySetting", 2);
        }
        else
        {
            ForwardForce = 8000;
            PlayerPrefs.SetInt("difficultySetting", 3);
        }

    }

    public float GetForwardForce()
    {
        return ForwardForce;
    }

    /// <summary>
    /// The saved setting: 1, 2 or 3, or 0 before any was chosen.
    /// </summary>
    public int GetDifficulty()
    {
        return PlayerPrefs.GetInt("difficultySetting");
    }

    /// <summary>
    /// panelId is 1-based: 1 activates panels[0], while 0 or a value past the array end deactivates
    /// all of them. This also removes the dim overlay that ShowPanel adds.
    /// </summary>
    private void SwitchPanels(int panelId)
    {
        dimPanel.SetActive(false);

        for (int i = 0; i < panels.Length; i++)
        {
            if ((panelId - 1) == i)
            {
                panels[i].SetActive(true);
            }
            else
            {
                panels[i].SetActive(false);
            }


        }
    }


}
