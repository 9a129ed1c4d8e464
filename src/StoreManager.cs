using UnityEngine;

public class StoreManager : MonoBehaviour
{
    private const int adReward = 50;

    public PlayerDataController pData;

    /// <summary>
    /// Pays the reward for a fully watched ad and saves it.
    /// </summary>
    public void PlayerWatchedAd()
    {
        pData.UpdatePlayerCoins(adReward);
    }
}
