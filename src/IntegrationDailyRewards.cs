using UnityEngine;

/// <summary>
/// Adds each claimed daily prize to a coin balance kept only in PlayerPrefs.
/// </summary>
public class IntegrationDailyRewards : MonoBehaviour
{
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled object from receiving
        // claims.
        LanleRex.DailyRewards.instance.onClaimPrize += OnClaimPrizeDailyRewards;
    }

    private void OnDisable()
    {
        LanleRex.DailyRewards.instance.onClaimPrize -= OnClaimPrizeDailyRewards;
    }

    // This example grants coins to the player when prize is claimed
    //The parameter is the day the player claimed the reward (Mostly for storing reasons)
    public void OnClaimPrizeDailyRewards(int day)
    {

        //Get the reward that the player has just claimed
        LanleRex.Reward tmp = LanleRex.DailyRewards.instance.GetReward(day);

        //Output the reward type/reward value to the console
        print(tmp.unit);
        print(tmp.reward);

        //Update a variable storing the amount of coins
        int currentCoins = PlayerPrefs.GetInt("MY_REWARD_KEY", 0);
        // GetInt falls back to 0 on first claim, so a 50-coin prize on an empty key stores 50.
        // With 100 saved, it stores 150.
        currentCoins += (tmp.reward);
                
        //Save the updated balance to the player device (NOT SERVERS)
        PlayerPrefs.SetInt("MY_REWARD_KEY", currentCoins);

        //Instructs Unity to store to the player device, NOT SERVERS
        PlayerPrefs.Save();
    }
}
