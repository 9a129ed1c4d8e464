/*
 * Shows a rewarded video through Unity Ads when one is ready, and only when the player watches it
 * to the end tells the store manager to grant the reward; failed or skipped ads are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public StoreManager store_manager;

    public void ShowAd()
    {
        // If no ad is ready, nothing is shown and no result callback runs.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions()
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case (ShowResult.Failed):
                Debug.Log("The aid failed to be displayed");
                break;
            case (ShowResult.Skipped):
                Debug.Log("User skipped the ad");
                break;
            case (ShowResult.Finished):
                Debug.Log("User watched ad successfully");
                store_manager.PlayerWatchedAd();
                break;
        }
    }

}
