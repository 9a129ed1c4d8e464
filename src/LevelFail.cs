/*
 * Fills the level-fail panel once, at Start. It shows the CoinUI coin score and marks one star
 * icon for each of the first three mission flags of the current level that is "True", using the
 * same rule as LevelComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelFail : MonoBehaviour
{
    [Header("Class Variables")]
    public GameManager gm;

    [Header("General Variables")]
    private Text coinUI;

    [Header("Star Variables")]
    public GameObject[] stars;
    public Sprite bg_star;
    public Sprite full_star;
    private PlayerDataController pData;
    private CoinUI cui;

    private int starsAchieved = 0;

    void Start ()
    {
        pData = GameObject.Find("Player").GetComponent<PlayerController>().GetPData();
        cui = GameObject.Find("Player").GetComponent<CoinUI>();
        // An absolute hierarchy path: renaming or moving any object along it makes Find return
        // null and Start throw.
        coinUI = GameObject.Find("/Canvas/Panels/FailLevel/FailUI/Coins/CoinText").GetComponent<Text>();
        StarValidator();
        coinUI.text = cui.GetCoinScore().ToString();
        
    }

    /// <summary>
    /// Runs only once per Start, so starsAchieved is not reset afterwards. Scene "2" reads mission
    /// entry index 1, and a non-numeric scene name throws in Convert.ToInt32.
    /// </summary>
    private void StarValidator()
    {
        int level = System.Convert.ToInt32(SceneManager.GetActiveScene().name);
        for (int i = 0; i < 3; i++)
        {
            // Counts only exact "True" values among the first three dash-separated fields.
            if (pData.GetMissionLevelProgress(level-1)[i].Equals("True"))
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
