/*
 * Counts coins picked up during a level and mirrors the count in the HUD and win panel texts, with
 * an optional fractional doubling bonus. The count is static, so every instance shares it and it
 * persists until ResetCoinCount sets it back to zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class CoinUI : MonoBehaviour
{
    private PlayerDataController pData;
    private float realCoinValue;
    private static int CoinCount = 0;

    private Text CoinScore;
    private Text WinPanelCoin;
    private Text FailPanelCoin;

    void Start()
    {
        // Absolute scene paths: if any object is missing, Find returns null and the GetComponent
        // call throws.
        CoinScore = GameObject.Find("/Canvas/TextUI/TotalCoin/TextBg/Score_Coin").GetComponent<Text>();
        WinPanelCoin = GameObject.Find("/Canvas/Panels/LevelComplete/SettingUI/CoinUI/CoinText").GetComponent<Text>();
        FailPanelCoin = GameObject.Find("/Canvas/Panels/FailLevel/FailUI/Coins/CoinText").GetComponent<Text>();

        CoinScore.text = CoinCount + "";
        pData = GetComponent<PlayerController>().GetPData();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Coins")
        {
            other.gameObject.SetActive(false);
            // Doubling applies only when both PlayerPrefs strings equal "true".
            if (PlayerPrefs.GetString("use2xCoins").Equals("true") && PlayerPrefs.GetString("activateDoubleCoin").Equals("true"))
            {
                // With PlayerDoubleValue 1.5: the first pickup takes the total from 0 to 1.5,
                // which rounds to 2, adding 2; the second takes it to 3.0, adding 3 - 2 = 1, so
                // two pickups give three coins.
                int counted = Mathf.RoundToInt(realCoinValue);
                realCoinValue += pData.PlayerDoubleValue;
                // The float total keeps any fractional doubled value between pickups, and the
                // count grows by the change in its rounded value.
                CoinCount += Mathf.RoundToInt(realCoinValue) - counted;
                CoinScore.text = CoinCount + "";
                WinPanelCoin.text = CoinCount + "";
            }
            else
            {
                CoinCount++;
                CoinScore.text = CoinCount + "";
                WinPanelCoin.text = CoinCount + "";
            }

        }
    }

    public int GetCoinScore()
    {
        return CoinCount;
    }

    public void HalfCoinScore(int score)
    {
        // Exact halves round to the even value, so 7 becomes 4 but 5 becomes 2.
        CoinCount = Mathf.RoundToInt(CoinCount / 2f);
        CoinScore.text = CoinCount + "";
        FailPanelCoin.text = CoinCount + "";

    }

    public void ResetCoinCount()
    {
        CoinCount = 0;
    }
}
