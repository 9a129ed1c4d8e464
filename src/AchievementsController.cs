/*
 * Tracks seven groups of tiered achievements, grants a coin reward to the inbox the first time a
 * tier's threshold is met, and draws each group's progress in the achievements panel. Each check
 * method reads the tier flags from io, compares a statistic from pData with the tier's threshold,
 * marks the tier in io, queues the reward through inboxIO and sets changed. DisplayAchievements
 * reads the same flags back to fill the labels, sliders, reward texts and completion images.
 * Update redraws and refreshes the inbox once after any check sets changed, so checks run first
 * and the display follows them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsController : MonoBehaviour
{
    public GameObject achievementsPanel, shopPanel, dimScreenPanel, inboxPanel;

    public AchievementsIO io;
    public PlayerDataController pData;

    public InboxIO inboxIO;
    public InboxController iContr;

    /// <summary>
    /// Set by a check that unlocks a tier; Update consumes it to redraw and refresh the inbox once,
    /// then clears it.
    /// </summary>
    private bool changed;

    [Header("Level Achievement")]
    public Text levelText;
    public Text levelRewardText;
    public Slider levelProgress;
    public Image levelCompImage;

    /// <summary>
    /// Labels shown by the display: entry i + 1 appears once tier i is done, so each label array
    /// holds one more entry than the group's tiers, and its last entry is the finished text.
    /// </summary>
    private string[] levelAch = { "Beat 5th level", "Beat 10th level", "Beat 15th level", "Congratulations" };

    [Header("Star Achievement")]
    public Text starText;
    public Text starRewardText;
    public Slider starProgress;
    public Image starCompImage;
    
    private string[] starAch = { "Get 15 stars", "Get 25 stars", "Get 40 stars", "Get 50 stars", "Congratulations" };

    [Header("Coin Achievement")]
    public Text coinText;
    public Text coinRewardText;
    public Slider coinProgress;
    public Image coinCompImage;

    private string[] coinAch = { "Collect 100 coins", "Collect 500 coins", "Collect 1500 coins", "Collect 3000 coins", "Collect 5000 coins", "Congratulations" };

    [Header("Tutorial Achievement")]
    public Text tutorialText;
    public Text tutorialRewardText;
    public Image tutorialCompImage;

    private string[] tutorialAch = { "Finish Tutorial", "Tutorial Completed!" };

    [Header("Purchase Achievement")]
    public Text purchaseText;
    public Text purchaseRewardText;
    public Image purchaseCompImage;
    public Slider purchaseProgress;

    private string[] purchaseAch = { "Buy 20 powerups", "Buy 50 powerups", "Buy 100 powerups", "Buy 200 powerups", "Congratulations!" };
    
    [Header("Fail Achievement")]
    public Text failText;
    public Text failRewardText;
    public Image failCompImage;
    public Slider failProgress;

    private string[] failAch = { "Fail 50 times", "Fail 100 times", "Fail 200 times", "Fail 500 times", "Fail 750 times", "How many times can you die?" };

    [Header("Player Level Achievement")]
    public Text pLevelText;
    public Text pLevelRewardText;
    public Image pLevelCompImage;
    public Slider pLevelProgress;

    private string[] pLevelAch = { "Reach Player Level 10", "Reach Player Level 25", "Reach Player Level 35", "Reach Player Level 50", "Wow!" };


    public GameObject notifGO;
    public Animator shopAnim;

    // Start is called before the first frame update
    void Start()
    {        
        // Checks and display run only when this PlayerPrefs value is 1; otherwise Start leaves the
        // panel as it is in the scene.
        if (PlayerPrefs.GetInt("AchievementsCreated") == 1)
        {
            Debug.Log("Achievement File Found");
            LevelAchievement();
            StarAchievement();
            CoinAchievement();
            TutorialAchievement();
            PurchaseAchievement();
            FailAchievement();
            PlayerLevelAchievement();
            DisplayAchievements();
            Debug.Log("Done!");

            // Runs after all checks so the notification is hidden only once the flags are current;
            // clearing io's update flag stops this from repeating on the next Start.
            if (io.GetUpdateBool())
            {
                io.ResetUpdateBool();
                notifGO.SetActive(false);
                
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Purchases are checked every frame, but coin tiers only while the inbox panel is active.
        PurchaseAchievement();

        if (inboxPanel.activeSelf)
            CoinAchievement();
        
        // However many tiers unlocked this frame, the redraw and inbox refresh happen once.
        if (changed)
        {
            DisplayAchievements();
            iContr.UpdateInbox(inboxPanel);
            changed = false;
        }

    }

    /// <summary>
    /// Runs every check and redraws so flags and inbox rewards are current, then hides the
    /// achievements panel.
    /// </summary>
    public void ForceAchievementCheck()
    {
        LevelAchievement();
        StarAchievement();
        CoinAchievement();
        TutorialAchievement();
        PurchaseAchievement();
        FailAchievement();
        PlayerLevelAchievement();
        DisplayAchievements();
        achievementsPanel.SetActive(false);
    }

    private void LevelAchievement()
    {

        // Tier i stands for beating level (i + 1) * 5 and reads mission progress at index (i + 1)
        // * 5 - 1: i = 0 reads index 4, i = 2 reads index 14. The tier is done when element 2 of
        // that data equals the string "True".
        for (int i = 0; i < io.GetAchievements(1).Length; i++)
        {
            if (!io.GetAchievements(1)[i] && pData.GetMissionLevelProgress((((i + 1) * 5) - 1))[2].Equals("True"))
            {
                // Marking the tier in io before the reward is added means the flag test above
                // skips it on every later call, so each reward is queued once.
                io.UpdateAchievements("Level", true, i);
                changed = true;

                // inbox update
                switch (i)
                {
                    // level 5
                    case (0):
                        inboxIO.AddReward("Reward for beating level 5!", 15);
                        Debug.Log("Beaten level 5");
                        break;
                    // level 10
                    case (1):
                        inboxIO.AddReward("Reward for beating level 10!", 45);
                        Debug.Log("Beaten level 10");
                        break;
                    // level 15
                    case (2):
                        inboxIO.AddReward("Reward for beating level 15!", 90);
                        Debug.Log("Beaten level 15");
                        break;
                }
            }
        }

    }


    /// <summary>
    /// Each unmet tier is tested on its own, so a jump from 10 to 30 stars unlocks tiers 0 and 1 in
    /// the same call and queues both rewards.
    /// </summary>
    private void StarAchievement()
    {

        for (int i = 0; i < io.GetAchievements(2).Length; i++)
        {
            if (!io.GetAchievements(2)[i])
            {
                switch(i)
                {
                    case (0):
                        if (pData.UpdateStars >= 15)
                        {
                            changed = true;
                            io.UpdateAchievements("Star", true, 0);
                            inboxIO.AddReward("Reward for achieving 15 stars", 15);
                        }
                        break;
                    case (1):
                        if (pData.UpdateStars >= 25)
                        {
                            changed = true;
                            io.UpdateAchievements("Star", true, 1);
                            inboxIO.AddReward("Reward for achieving 25 stars", 30);
                        }
                        break;
                    case (2):
                        if (pData.UpdateStars >= 40)
                        {
                            changed = true;
                            io.UpdateAchievements("Star", true, 2);
                            inboxIO.AddReward("Reward for achieving 40 stars", 75);
                        }
                        break;
                    case (3):
                        if (pData.UpdateStars >= 50)
                        {
                            changed = true;
                            io.UpdateAchievements("Star", true, 3);
                            inboxIO.AddReward("Reward for achieving 50 stars", 150);
                        }
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Thresholds 100, 500, 1500, 3000 and 5000 on StatCoinUpdate pay 10, 25, 75, 200 and 300; as
    /// with stars, several tiers can unlock together.
    /// </summary>
    private void CoinAchievement()
    {

        for (int i = 0; i < io.GetAchievements(3).Length; i++)
        {
            if (!io.GetAchievements(3)[i])
            {
                switch (i)
                {
                    case (0):
                        if (pData.StatCoinUpdate >= 100)
                        {
                            // 10
                            changed = true;
                            io.UpdateAchievements("Coin", true, i);
                            inboxIO.AddReward("More coins.. for collecting coins!", 10);
                        }
                        break;
                    case (1):
                        if (pData.StatCoinUpdate >= 500)
                        {
                            // 25
                            changed = true;
                            io.UpdateAchievements("Coin", true, i);
                            inboxIO.AddReward("More coins.. for collecting coins!", 25);
                        }
                        break;
                    case (2):
                        if (pData.StatCoinUpdate >= 1500)
                        {
                            // 75
                            changed = true;
                            io.UpdateAchievements("Coin", true, i);
                            inboxIO.AddReward("More coins.. for collecting coins!", 75);
                        }
                        break;
                    case (3):
                        if (pData.StatCoinUpdate >= 3000)
                        {
                            // 200
                            changed = true;
                            io.UpdateAchievements("Coin", true, i);
                            inboxIO.AddReward("More coins.. for collecting coins!", 200);
                        }
                        break;
                    case (4):
                        if (pData.StatCoinUpdate >= 5000)
                        {
                            // 300
                            changed = true;
                            io.UpdateAchievements("Coin", true, i);
                            inboxIO.AddReward("More coins.. for collecting coins!", 300);
                        }
                        break;
                }
            }
        }
    }

    private void TutorialAchievement()
    {
        // A single tier: done once PlayerPrefs "tutorialCompleted" reaches 4 or more and io does
        // not already hold it.
        if (!io.GetTutorialAchievement() && PlayerPrefs.GetInt("tutorialCompleted") >= 4)
        {
            io.UpdateAchievements("Tutorial", true, 0);

            // 25
            inboxIO.AddReward("Reward for finishing the tutorial! - Because you can't beat the level without it", 25);
        }
    }

    /// <summary>
    /// Thresholds 20, 50, 100 and 200 on the Purchases stat pay 50, 100, 200 and 350; the stat is
    /// read with the same UpdateStats call the display uses.
    /// </summary>
    private void PurchaseAchievement()
    {

        for (int i = 0; i < io.GetAchievements(5).Length; i++)
        {
            if (!io.GetAchievements(5)[i])
            {
                switch (i)
                {
                    case (0):
                        if (pData.UpdateStats("Purchases", 0) >= 20)
                        {
                            // 50
                            changed = true;
                            io.UpdateAchievements("Purchases", true, i);
                            inboxIO.AddReward("Reward for making 20 purchases", 50);
                        }
                        break;
                    case (1):
                        if (pData.UpdateStats("Purchases", 0) >= 50)
                        {
                            // 100
                            changed = true;
                            io.UpdateAchievements("Purchases", true, i);
                            inboxIO.AddReward("Reward for making 50 purchases", 100);
                        }
                        break;
                    case (2):
                        if (pData.UpdateStats("Purchases", 0) >= 100)
                        {
                            // 200
                            changed = true;
                            io.UpdateAchievements("Purchases", true, i);
                            inboxIO.AddReward("Reward for making 100 purchases", 200);
                        }
                        break;
                    case (3):
                        if (pData.UpdateStats("Purchases", 0) >= 200)
                        {
                            // 350
                            changed = true;
                            io.UpdateAchievements("Purchases", true, i);
                            inboxIO.AddReward("Reward for making 200 purchases", 350);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Thresholds 50, 100, 200, 500 and 750 on the Loss stat pay 50, 100, 150, 275 and 300.
    /// </summary>
    private void FailAchievement()
    {
        for (int i = 0; i < io.GetAchievements(6).Length; i++)
        {
            if (!io.GetAchievements(6)[i])
            {
                switch (i)
                {
                    case (0):
                        if (pData.UpdateStats("Loss", 0) >= 50)
                        {
                            // 50
                            changed = true;
                            io.UpdateAchievements("Fail", true, i);
                            inboxIO.AddReward("Congrats! You've failed 50 times. Try Harder!", 50);
                        }
                        break;
                    case (1):
                        if (pData.UpdateStats("Loss", 0) >= 100)
                        {
                            // 100
                            changed = true;
                            io.UpdateAchievements("Fail", true, i);
                            inboxIO.AddReward("Congrats! You've failed 100 times. Do you fail in life as much as you at this game?", 100);
                        }
                        break;
                    case (2):
                        if (pData.UpdateStats("Loss", 0) >= 200)
                        {
                            // 150
                            changed = true;
                            io.UpdateAchievements("Fail", true, i);
                            inboxIO.AddReward("Congrats! You've failed 200 times. Have you tried the tutorial?", 150);
                        }
                        break;
                    case (3):
                        if (pData.UpdateStats("Loss", 0) >= 500)
                        {
                            // 275
                            changed = true;
                            io.UpdateAchievements("Fail", true, i);
                            inboxIO.AddReward("Congrats! You've failed 500 times. - OMG!", 275);
                        }
                        break;
                    case (4):
                        if (pData.UpdateStats("Loss", 0) >= 750)
                        {
                            // 300
                            changed = true;
                            io.UpdateAchievements("Fail", true, i);
                            inboxIO.AddReward("Congrats! You've failed 750 times. Maybe give up...", 300);
                        }
                        break;

                }
            }
        }
    }

    /// <summary>
    /// Thresholds 10, 25, 35 and 50 on the player level pay 50, 75, 150 and 300.
    /// </summary>
    private void PlayerLevelAchievement()
    {
        for (int i = 0; i < io.GetAchievements(7).Length; i++)
        {
            if (!io.GetAchievements(7)[i])
            {
                switch (i)
                {
                    case (0):
                        if (pData.CurrentPlayerLevel >= 10)
                        {
                            // 50
                            changed = true;
                            io.UpdateAchievements("PlayerLevel", true, i);
                            inboxIO.AddReward("Reward for reaching Player Level 10!", 50);
                        }
                        break;
                    case (1):
                        if (pData.CurrentPlayerLevel >= 25)
                        {
                            // 75
                            changed = true;
                            io.UpdateAchievements("PlayerLevel", true, i);
                            inboxIO.AddReward("Reward for reaching Player Level 25!", 75);
                        }
                        break;
                    case (2):
                        if (pData.CurrentPlayerLevel >= 35)
                        {
                            // 150
                            changed = true;
                            io.UpdateAchievements("PlayerLevel", true, i);
                            inboxIO.AddReward("Reward for reaching Player Level 35!", 150);
                        }
                        break;
                    case (3):
                        if (pData.CurrentPlayerLevel >= 50)
                        {
                            // 300
                            changed = true;
                            io.UpdateAchievements("PlayerLevel", true, i);
                            inboxIO.AddReward("Reward for reaching Player Level 50! You the OG!", 300);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each group walks its tiers in order: every completed tier moves the label to the next entry
    /// and the slider to (i + 1) / N. At the first unmet tier it draws partial progress and that
    /// tier's reward, then sets i to the length to leave the loop, so a tier flagged after an unmet
    /// one is never drawn.
    /// </summary>
    public void DisplayAchievements()
    {
        // level
        for (int i = 0; i < io.GetAchievements(1).Length; i++)
        {
            // Set	text to next ach if its completeD
            if (io.GetAchievements(1)[i])
            {
                // Set Text
                levelText.text = levelAch[(i + 1)];

                // else, show 
                levelProgress.value = (i + 1) / 3F;

                // Tier 2 is the last level tier, so the reward text gives way to the completion
                // image.
                if (i == 2)
                {
                    levelRewardText.gameObject.SetActive(false);
                    levelCompImage.gameObject.SetActive(true);
                }
            }
            else
            {
                // This quadratic gives the level rewards: i = 0 gives 15, i = 1 gives 15 + 22.5 +
                // 7.5 = 45, i = 2 gives 15 + 45 + 30 = 90.
                double results = 15 + (22.5 * i) + (7.5 * Mathf.Pow(i, 2));
                levelRewardText.text = results + "";
                // Ends the loop at the first unmet tier, so only that tier's reward is shown.
                i = io.GetAchievements(1).Length;
            }

        }

        // stars
        for (int i = 0; i < io.GetAchievements(2).Length; i++)
        {
            // Set text to nextAch if its completed
            if (io.GetAchievements(2)[i])
            {
                // Set Text
                starText.text = starAch[(i + 1)];
                // else, show 
                starProgress.value = (i + 1) / 4F;

                // Tier 3 is the last star tier, so the completion image replaces the reward text.
                if (i == 3)
                {
                    starRewardText.gameObject.SetActive(false);
                    starCompImage.gameObject.SetActive(true);
                }
            }
            else
            {
                // Player data is reloaded before its counters are read for the partial slider
                // value.
                pData.LoadData();
                // Each tier fills a quarter: the base i / 4 plus the covered share of the gap to
                // the next threshold. With 20 stars at i = 1: 0.25 + (20 - 15) / 10 * 0.25 =
                // 0.375.
                switch (i)
                {
                    // results of x / 4 * .25   where x =  pData.CurrentStars - levelLimit
                    case (0):
                        starProgress.value = ((float)pData.UpdateStars / 15) * 0.25f;
                        break;
                    case (1):
                        starProgress.value = ((float)i / 4) + (((float)pData.UpdateStars - 15) / 10) * 0.25f;
                        break;
                    case (2):
                        starProgress.value = ((float)i / 4) + (((float)pData.UpdateStars - 25) / 15) * 0.25f;
                        break;
                    case (3):
                        Debug.Log("getting 50 stars");
                        starProgress.value = ((float)i / 4) + (((float)pData.UpdateStars - 40) / 10) * 0.25f;
                        break;
                }

                // 15 + 15 * i² gives 15, 30, 75 and 150 for i = 0 to 3, the amounts
                // StarAchievement pays.
                starRewardText.text = (15 + (15 * Mathf.Pow(i, 2))) + "";
                // to prevent multiple updating (in update) of text from different steps
                i = io.GetAchievements(2).Length;
            }
        }

        // coins
        for (int i = 0; i < io.GetAchievements(3).Length; i++)
        {
            // Set text to nextAch if its completed
            if (io.GetAchievements(3)[i])
            {
                // Set Text
                coinText.text = coinAch[(i + 1)];
                // else, show 
                coinProgress.value = (i + 1) / 5F;

                if (i == 4)
                {
                    coinRewardText.gameObject.SetActive(false);
                    coinCompImage.gameObject.SetActive(true);
                }
            }
            else
            {
                pData.LoadData();
                // Coin tiers are fifths, and the divisors 100, 400, 1000, 1500 and 2000 are the
                // gaps between thresholds. With 1000 coins at i = 2: 0.4 + (1000 - 500) / 1000 *
                // 0.2 = 0.5.
                switch (i)
                {
                    case (0):
                        coinProgress.value = ((float)pData.UpdateCoin / 100) * 0.2f;
                        break;
                    case (1):
                        coinProgress.value = ((float)i / 5) + (((float)pData.UpdateCoin - 100) / 400) * 0.2f;
                        break;
                    case (2):
                        coinProgress.value = ((float)i / 5) + (((float)pData.UpdateCoin - 500) / 1000) * 0.2f;
                        break;
                    case (3):
                        coinProgress.value = ((float)i / 5) + (((float)pData.UpdateCoin - 1500) / 1500) * 0.2f;
                        break;
                    case (4):
                        coinProgress.value = ((float)i / 5) + (((float)pData.UpdateCoin - 3000) / 2000) * 0.2f;
                        break;
                }

                // The coin rewards: 10, 25, 75, 200 and 300 for i = 0 to 4.
                coinRewardText.text = new int[] { 10, 25, 75, 200, 300 }[i] + "";
                i = io.GetAchievements(3).Length;
            }
        }

        // tutorial
        if (io.GetTutorialAchievement())
        {
            tutorialText.text = tutorialAch[1];

            tutorialRewardText.gameObject.SetActive(false);
            tutorialCompImage.gameObject.SetActive(true);
        }

        // purchase
        for (int i = 0; i < io.GetAchievements(5).Length; i++)
        {
            // Set text to nextAch if its completed
            if (io.GetAchievements(5)[i])
            {
                // Set Text
                purchaseText.text = purchaseAch[(i + 1)];
                // else, show 
                purchaseProgress.value = (i + 1) / 4F;

                // Tier 3 is the last purchase tier, so the completion image replaces the reward
                // text.
                if (i == 3)
                {
                    purchaseRewardText.gameObject.SetActive(false);
                    purchaseCompImage.gameObject.SetActive(true);
                }
            }
            else
            {
                pData.LoadData();
                // Quarters again; with 35 purchases at i = 1: 0.25 + (35 - 20) / 30 * 0.25 =
                // 0.375.
                switch (i)
                {
                    case (0):
                        purchaseProgress.value = ((float)pData.UpdateStats("Purchases", 0) / 20) * .25f;
                        break;
                    case (1):
                        purchaseProgress.value = ((float)i / 4) + (((float)pData.UpdateStats("Purchases", 0) - 20) / 30) * 0.25f;
                        break;
                    case (2):
                        purchaseProgress.value = ((float)i / 4) + (((float)pData.UpdateStats("Purchases", 0) - 50) / 50) * 0.25f;
                        break;
                    case (3):
                        purchaseProgress.value = ((float)i / 4) + (((float)pData.UpdateStats("Purchases", 0) - 100) / 100) * 0.25f;
                        break;
                }

                // 50 + 25i + 25i² gives 50, 100, 200 and 350, the amounts PurchaseAchievement
                // pays.
                purchaseRewardText.text = (50 + 25 * i + (25 * Mathf.Pow(i, 2))) + "";

                i = io.GetAchievements(5).Length;
            }
        }

        // fail
        for (int i = 0; i < io.GetAchievements(6).Length; i++)
        {
            // Set text to nextAch if its completed
            if (io.GetAchievements(6)[i])
            {
                // Set Text
                failText.text = failAch[(i + 1)];
                // else, show 
                failProgress.value = (i + 1) / 5F;

                // Tier 4 is the last fail tier, so the completion image replaces the reward text.
                if (i == 4)
                {
                    failRewardText.gameObject.SetActive(false);
                    failCompImage.gameObject.SetActive(true);
                }
            }
            else
            {
                pData.LoadData();
                // Fifths with gaps 50, 50, 100, 300 and 250; with 350 losses at i = 3: 0.6 + (350
                // - 200) / 300 * 0.2 = 0.7.
                switch (i)
                {
                    case (0):
                        failProgress.value = ((float)pData.UpdateStats("Loss", 0) / 50) * .2f;
                        break;
                    case (1):
                        failProgress.value = ((float)i / 5) + (((float)pData.UpdateStats("Loss", 0) - 50) / 50) * 0.2f;
                        break;
                    case (2):
                        failProgress.value = ((float)i / 5) + (((float)pData.UpdateStats("Loss", 0) - 100) / 100) * 0.2f;
                        break;
                    case (3):
                        failProgress.value = ((float)i / 5) + (((float)pData.UpdateStats("Loss", 0) - 200) / 300) * 0.2f;
                        break;
                    case (4):
                        failProgress.value = ((float)i / 5) + (((float)pData.UpdateStats("Loss", 0) - 500) / 250) * 0.2f;
                        break;
                }

                // The fail rewards: 50, 100, 150, 275 and 300 for i = 0 to 4.
                failRewardText.text = new int[] { 50, 100, 150, 275, 300 }[i] + "";
                i = io.GetAchievements(6).Length;
            }
        }

        // player level
        for (int i = 0; i < io.GetAchievements(7).Length; i++)
        {
            if (io.GetAchievements(7)[i])
            {
                pLevelText.text = pLevelAch[i + 1];
                pLevelProgress.value = ((i + 1) / 4F);

                // Tier 3 is the last player level tier, so the completion image replaces the
                // reward text.
                if (i == 3)
                {
                    pLevelRewardText.gameObject.SetActive(false);
                    pLevelCompImage.gameObject.SetActive(true);
                }
            }
            else
            {
                pData.LoadData();
                // Quarters with gaps 10, 15, 10 and 15; at player level 30 with i = 2: 0.5 + (30 -
                // 25) / 10 * 0.25 = 0.625.
                switch (i)
                {
                    case (0):
                        pLevelProgress.value = (((float)pData.CurrentPlayerLevel / 10) * 0.25f);
                        break;
                    case (1):
                        pLevelProgress.value = ((float)i / 4) + (((float)pData.CurrentPlayerLevel - 10) / 15) * 0.25f;
                        break;
                    case (2):
                        pLevelProgress.value = ((float)i / 4) + (((float)pData.CurrentPlayerLevel - 25) / 10) * 0.25f;
                        break;
                    case (3):
                        pLevelProgress.value = ((float)i / 4) + (((float)pData.CurrentPlayerLevel - 35) / 15) * 0.25f;
                        break;
                }

                // The player level rewards: 50, 75, 150 and 300 for i = 0 to 3.
                pLevelRewardText.text = new int[] { 50, 75, 150, 300 }[i] + "";
                i = io.GetAchievements(7).Length;
            }
        }

    }

    /// <summary>
    /// Clears the shop animator's showAchPanel bool and hides both the dim overlay and the panel.
    /// </summary>
    public void HideAchievements()
    {
        shopAnim.SetBool("showAchPanel", false);
        dimScreenPanel.SetActive(false);
        achievementsPanel.SetActive(false);
    }
}
