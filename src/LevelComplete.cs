/*
 * Fills the level-complete panel with the level label, the player level, the experience gained,
 * progress toward the next level and up to three star icons. Start finds the player, its data and
 * the debug console by object name. Update refreshes the panel on each frame in which the player
 * controller's canUpdateExpAgain is false. The star count comes from the first three mission flags
 * stored for the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{
    /// <summary>
    /// StarValidator adds to this count, so Update resets it to 0 after each call. Otherwise every
    /// frame would add more stars.
    /// </summary>
    private int starsAchieved = 0;

    public Text levelText;
    public Text playerLevel;
    public Text playerExp;
    public Text playerExpGained;
    public Slider expSlider;

    [Header("Star Variables")]
    public GameObject[] stars;
    public Sprite bg_star;
    public Sprite full_star;

    [Header("Class Variables")]
    public PlayerController pContr;
    public GameManager gm;
    public DevConsole dev;
    private PlayerDataController pData;

    void Start ()
    {
        // Requires scene objects named exactly "Player" and "DebugConsole" carrying these
        // components, or Start throws.
        pData = GameObject.Find("Player").GetComponent<PlayerController>().GetPData();
        pContr = GameObject.Find("Player").GetComponent<PlayerController>();
        dev = GameObject.Find("DebugConsole").GetComponent<DevConsole>();

        // The scene name serves as the level label, and StarValidator parses it as the level
        // number.
        levelText.text = "LEVEL " + SceneManager.GetActiveScene().name + " COMPLETE";
        playerLevel.text = "LVL. " + pData.CurrentPlayerLevel.ToString();

	}
    void Update()
    {
        if (!pContr.canUpdateExpAgain)
        {
            dev.Log("Exp calculated - updating level complete", false);
            playerLevel.text = "LVL. " + pData.CurrentPlayerLevel.ToString();
            playerExpGained.text = "Experience Gained: " + pContr.GetExpGained().ToString();
            // Experience needed for the next level is level squared plus 399. For example, level 3
            // needs 9 + 399 = 408.
            int expToLvl = (int)(System.Math.Pow(pData.CurrentPlayerLevel, 2) + 399);
            int currentExp = pData.UpdateCurrentExp;
            playerExp.text = currentExp + "/" + (expToLvl);
            // The float cast avoids integer division: 102 of 408 gives a slider value of 0.25
            // instead of 0.
            expSlider.value = ((float)currentExp / expToLvl);
            StarValidator();
            starsAchieved = 0;
        }
    }

    /// <summary>
    /// Parses the scene name as a level number, so a non-numeric name throws. Scene "4" reads
    /// mission entry index 3, because GetMissionLevelProgress is zero-based. It counts how many of
    /// the first three dash-separated fields equal "True" and fills that many stars from the left.
    /// stars needs at least three elements.
    /// </summary>
    private void StarValidator()
    {
        int level = System.Convert.ToInt32(SceneManager.GetActiveScene().name);
        for (int i = 0; i < 3; i++)
        {
            // The match is case-sensitive, against "True" as Convert.ToString(bool) writes it in
            // PlayerDataController.
            if (pData.GetMissionLevelProgress(level - 1)[i].Equals("True"))
                starsAchieved++;
        }
        switch (starsAchieved)
        {
            case 0:
                for (int i = 0; i < 3; i++)
                {
                    stars[i].GetComponent<Image>().sprite = bg_star;
                }
                break;
            case 1:
                stars[0].GetComponent<Image>().sprite = full_star;
                for (int i = 1; i < 3; i++)
                {
                    stars[i].GetComponent<Image>().sprite = bg_star;
                }
                break;
            case 2:
                stars[0].GetComponent<Image>().sprite = full_star;
                stars[1].GetComponent<Image>().sprite = full_star;
                stars[2].GetComponent<Image>().sprite = bg_star;
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    stars[i].GetComponent<Image>().sprite = full_star;
                }
                break;
        }
    }

    
}
