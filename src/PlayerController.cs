using UnityEngine;

/// <summary>
/// On "Player": ends the run at the finish or at an obstacle, pays it once and shows the level's
/// end panel.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public GameManager gm;
    /// <summary>
    /// Turns false once the run's experience is added; LevelComplete waits on it.
    /// </summary>
    public bool canUpdateExpAgain = true;

    private bool rewarded;
    private bool runOver;
    private int expGained;

    public PlayerDataController GetPData()
    {
        return GameObject.Find("PlayerData").GetComponent<PlayerDataController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (runOver)
        {
            return;
        }

        CoinUI coinUI = GetComponent<CoinUI>();
        PlayerDataController pData = GetPData();

        if (other.gameObject.tag == "Finish")
        {
            runOver = true;
            gm.FinishLevel();

            int coins = coinUI.GetCoinScore();
            pData.UpdatePlayerCoins(coins);
            pData.UpdateStats("Wins", 1);
            pData.StatCoinUpdate = coins;

            // Ten experience a coin; each level needs level^2 + 399 to pass.
            expGained = coins * 10;
            int exp = pData.UpdateCurrentExp + expGained;
            int expToLvl = (int)(System.Math.Pow(pData.CurrentPlayerLevel, 2) + 399);
            while (exp >= expToLvl)
            {
                exp -= expToLvl;
                pData.CurrentPlayerLevel++;
                expToLvl = (int)(System.Math.Pow(pData.CurrentPlayerLevel, 2) + 399);
            }
            pData.UpdateCurrentExp = exp;
            pData.SaveData();

            rewarded = true;
            canUpdateExpAgain = false;
            coinUI.ResetCoinCount();
            gm.ShowLevelComplete();
        }
        else if (other.gameObject.tag == "Obstacle")
        {
            runOver = true;
            pData.UpdateStats("Loss", 1);
            coinUI.HalfCoinScore(coinUI.GetCoinScore());
            pData.UpdatePlayerCoins(coinUI.GetCoinScore());
            coinUI.ResetCoinCount();
            gm.ShowLevelFail();
        }
    }

    public bool IsRewarded()
    {
        return rewarded;
    }

    public int GetExpGained()
    {
        return expGained;
    }
}
