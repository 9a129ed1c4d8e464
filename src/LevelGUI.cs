/*
 * Runs the level-select screen. Start shows the player's name, gender picture, level and
 * experience. Update refreshes the star and coin totals each frame. NextLayout and PreviousLayout
 * page through the pages array, keeping exactly one page active as they switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGUI : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it. Start resets it to 0, so each load opens on the first
    /// page.
    /// </summary>
    private static int page = 0;
    public Text pager;
    public Text starCounter;
    public Text coinCounter;
    public Text playerName;
    public Text playerLevel;
    public Text playerExp;
    public Slider expSlider;
    public Image playerImage;

    public Sprite maleGender;
    public Sprite femaleGender;
    public PlayerDataController pData;
    public GameObject[] pages;

    void Start ()
    {
        page = 0;
        // The pager is 1-based: page 0 of 3 shows "1/3".
        pager.text = (page + 1) + "/" + pages.Length;

        int level = pData.CurrentPlayerLevel;
        // Same rule as the level-complete panel: level squared plus 399, for example 408 at level
        // 3.
        int expToLvl = (int)(System.Math.Pow(level, 2) + (399));
        int currentExp = pData.UpdateCurrentExp;

        // A stored gender other than "male" or "female" leaves whatever sprite the Image already
        // had.
        if (PlayerPrefs.GetString("playerGender").Equals("male"))
        {
            playerImage.sprite = maleGender;
        }
        else if (PlayerPrefs.GetString("playerGender").Equals("female"))
        {
                playerImage.sprite = femaleGender;
        }
        playerLevel.text = level.ToString();
        playerExp.text = currentExp + "/" + (expToLvl);
        playerName.text = PlayerPrefs.GetString("playerName");
        expSlider.value = ((float)currentExp/expToLvl);
    }
	void Update ()
    {
        // Finds the "PlayerData" object on every frame instead of using the pData field.
        starCounter.text = GameObject.Find("PlayerData").GetComponent<PlayerDataController>().UpdateStars.ToString();
        coinCounter.text = GameObject.Find("PlayerData").GetComponent<PlayerDataController>().UpdateCoin.ToString();
    }

    public void NextLayout()
    {
        // With 3 pages, calling NextLayout on page index 2 does nothing, and PreviousLayout at
        // index 0 likewise stays put.
        if (page+1 < pages.Length)
        {
            pages[page].SetActive(false);
            page++;
            pages[page].SetActive(true);
            pager.text = (page + 1) + "/" + pages.Length;
        }
    }
    public void PreviousLayout()
    {
        if (page > 0)
        {
            pages[page].SetActive(false);
            page--;
            pages[page].SetActive(true);
            pager.text = (page + 1) + "/" + pages.Length;
        }
    }
    public GameObject[] Getpages()
    {
        return pages;
    }
}
