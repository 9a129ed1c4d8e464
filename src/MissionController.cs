/*
 * Tracks and shows per-level missions. In a level scene the Player object checks the current
 * level's three tasks every frame against coin score, progress, jumps, ability use and level
 * finish. As each task passes it sets a saved flag, adds a star and saves. In the level selection
 * panel, ShowQuest fills the stage title, task texts, completion tints and powerup icons, and
 * ReturnImageMainMenu resets the tints. It also preloads the menu scene for ReturnMainMenu and can
 * reset all mission progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionController : MonoBehaviour {

    private int missionType;
    private int level;

    AsyncOperation async;

    public Text levelText;

    [Header("Mission Variables")]
    public Text missionAText;
    public Text missionBText;
    public Text missionCText;
    public Image missionAImage;
    public Image missionBImage;
    public Image missionCImage;
    [Header("Powerup Variables")]
    public Image basicImg;
    public Image specialImg;
    public GameObject magnetImg;
    public GameObject doubleImg;
    public Sprite jumpSprite;
    public Sprite phaseSprite;
    public Sprite missileSprite;
    public Sprite slowSprite;
    public Sprite megaSprite;

    [Header("Class Variables")]
    public GameManager gm;
    public MissionConstructor mc;
    public PlayerDataController pData;
    private PlayerController pContr;
    public DevConsole dev;

    public Quests quest;

    /// <summary>
    /// Tints that ShowQuest and ReturnImageMainMenu apply to the task images.
    /// </summary>
    private Color32 incompleteCol = new Color32(255, 95, 85, 255);
    private Color32 completeCol = new Color32(39, 220, 149, 255);

    void Start()
    {
		// Preloads WelcomeGUI with activation held back; ReturnMainMenu later releases it.
		StartCoroutine(LoadMainMenu());

        pContr = gameObject.GetComponent<PlayerController>();

        // In the Levels scene the console is looked up by object name, replacing any inspector
        // reference; elsewhere the assigned dev is used.
        if (SceneManager.GetActiveScene().name.Equals("Levels"))
        {
            dev = GameObject.Find("DebugConsole").GetComponent<DevConsole>();
        }

        dev.Log("In Level Selection Panel - Evaluating all missions for levels");

    }

    void Update()
    {

        // Only the object named Player evaluates missions, once per frame.
        if (gameObject.name.Equals("Player"))
        {
            MissionEvaluator();
        }

    }

	IEnumerator LoadMainMenu()
	{
		async = SceneManager.LoadSceneAsync("WelcomeGUI");
		async.allowSceneActivation = false;
		yield return async;
	} 

    /// <summary>
    /// The saved level type, "1" to "4", picks the thresholds: coin targets of 20, 35, 15 and 25,
    /// and a second task of half progress, two jumps, no abilities or no special abilities. Each
    /// level keeps four text flags: tasks 0 to 2, then 3 for all done. Any other type string does
    /// nothing.
    /// </summary>
    private void MissionEvaluator()
    {
        // Level scenes are named by their number, so scene "3" reads progress at index 2.
        int level = System.Convert.ToInt32(SceneManager.GetActiveScene().name);

        if (pData.GetLevelType(level).Equals("1"))
        {



            // Once flag 3 is set the level is done and none of these checks runs again.
            if (pData.GetMissionLevelProgress(level - 1)[3].Equals("False"))
            {

                // Each check is gated on its flag still being "False", so a task adds a star and
                // saves only once. For example, reaching 20 coins on a type 1 level sets task 0,
                // adds one star and saves.
                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("False") && transform.GetComponent<CoinUI>().GetCoinScore() >= 20)
                {

                    // The reads index by level - 1, while this setter receives the level number
                    // itself.
                    pData.SetMissionLevelProgress(level, 0, true);

                    dev.Log("Coin Mission Passed for " + level);

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                // A GetCompletion value of 0.5 or more counts as reaching half the level.
                if (pData.GetMissionLevelProgress(level - 1)[1].Equals("False") && transform.GetComponent<PlayerMovement>().GetCompletion() >= 0.5)
                {

                    pData.SetMissionLevelProgress(level, 1, true);

                    dev.Log("Passed 50% for " + level);

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                // Finishing grants the task only when the player controller reports a reward;
                // otherwise the flag stays "False" and is checked again the next frame.
                if (pData.GetMissionLevelProgress(level - 1)[2].Equals("False") && gm.HasLevelFinished())
                {

                    dev.Log("Level " + level + " finished");

                    if (pContr.IsRewarded())
                    {
                        pData.SetMissionLevelProgress(level, 2, true);

                        pData.UpdateStars += 1;

                        pData.SaveData();
                    }
                }

                // When all three tasks are done, the completion flag is set without another star
                // or a save here.
                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("True") && pData.GetMissionLevelProgress(level - 1)[1].Equals("True")
                    && pData.GetMissionLevelProgress(level - 1)[2].Equals("True"))
                {

                    pData.SetMissionLevelProgress(level, 3, true);

                    dev.Log("Completed all missions for level " + level);

                }

            }
        }
        else if (pData.GetLevelType(level).Equals("2"))
        {
            if (pData.GetMissionLevelProgress(level - 1)[3].Equals("False"))
            {
                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("False") && transform.GetComponent<CoinUI>().GetCoinScore() >= 35)
                {

                    pData.SetMissionLevelProgress(level, 0, true);

                    dev.Log("Coin Mission Passed for " + level);

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                // Jumps used are the starting jump count minus the value UpdatePowerups returns
                // for Jump with 0. Starting with 5 and getting 3 back gives 2, which passes.
                if (pData.GetMissionLevelProgress(level - 1)[1].Equals("False") && transform.GetComponent<Powerups>().GetStartJumpCount() - pData.UpdatePowerups("Jump", 0) >= 2)
                {

                    pData.SetMissionLevelProgress(level, 1, true);

                    dev.Log("2 jumps used for level " + level);

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                if (pData.GetMissionLevelProgress(level - 1)[2].Equals("False") && gm.HasLevelFinished())
                {

                    dev.Log("Level " + level + " finished");

                    if (pContr.IsRewarded())
                    {
                        pData.SetMissionLevelProgress(level, 2, true);

                        pData.UpdateStars += 1;

                        pData.SaveData();
                    }
                }

                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("True") && pData.GetMissionLevelProgress(level - 1)[1].Equals("True")
                    && pData.GetMissionLevelProgress(level - 1)[2].Equals("True"))
                {

                    pData.SetMissionLevelProgress(level, 3, true);

                    dev.Log("Completed all missions for level " + level);

                }
            }
        }
        else if (pData.GetLevelType(level).Equals("3"))
        {
            if (pData.GetMissionLevelProgress(level - 1)[3].Equals("False"))
            {
                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("False") && transform.GetComponent<CoinUI>().GetCoinScore() >= 15)
                {

                    pData.SetMissionLevelProgress(level, 0, true);

                    dev.Log("Coin Mission Passed for " + level);

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                // This task needs the level finished and no abilities used during it.
                if (pData.GetMissionLevelProgress(level - 1)[1].Equals("False") && gm.HasLevelFinished() &&
                    transform.GetComponent<Powerups>().UsedAbilities() == false)
                {

                    pData.SetMissionLevelProgress(level, 1, true);

                    dev.Log("Beat level " + level + " with no abilities");

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                if (pData.GetMissionLevelProgress(level - 1)[2].Equals("False") && gm.HasLevelFinished())
                {

                    dev.Log("Level " + level + " finished");

                    if (pContr.IsRewarded())
                    {
                        pData.SetMissionLevelProgress(level, 2, true);

                        pData.UpdateStars += 1;

                        pData.SaveData();
                    }
                }

                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("True") && pData.GetMissionLevelProgress(level - 1)[1].Equals("True")
                    && pData.GetMissionLevelProgress(level - 1)[2].Equals("True"))
                {

                    pData.SetMissionLevelProgress(level, 3, true);

                    dev.Log("Completed all missions for level " + level);

                }
            }
        }
        else if (pData.GetLevelType(level).Equals("4"))
        {
            if (pData.GetMissionLevelProgress(level - 1)[3].Equals("False"))
            {
                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("False") && transform.GetComponent<CoinUI>().GetCoinScore() >= 25)
                {

                    pData.SetMissionLevelProgress(level, 0, true);

                    dev.Log("Coin Mission Passed for " + level);

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                // Works like the type 3 check, but only special abilities count against it.
                if (pData.GetMissionLevelProgress(level - 1)[1].Equals("False") && gm.HasLevelFinished() &&
                    transform.GetComponent<Powerups>().UsedSpecialAbilities() == false)
                {

                    pData.SetMissionLevelProgress(level, 1, true);

                    dev.Log("Beat level " + level + " with no special abilities");

                    pData.UpdateStars += 1;

                    pData.SaveData();
                }

                if (pData.GetMissionLevelProgress(level - 1)[2].Equals("False") && gm.HasLevelFinished())
                {

                    dev.Log("Level " + level + " finished");

                    if (pContr.IsRewarded())
                    {
                        pData.SetMissionLevelProgress(level, 2, true);

                        pData.UpdateStars += 1;

                        pData.SaveData();
                    }
                }

                if (pData.GetMissionLevelProgress(level - 1)[0].Equals("True") && pData.GetMissionLevelProgress(level - 1)[1].Equals("True")
                    && pData.GetMissionLevelProgress(level - 1)[2].Equals("True"))
                {

                    pData.SetMissionLevelProgress(level, 3, true);

                    dev.Log("Completed all missions for level " + level);

                }
            }
        }

    }

    /// <summary>
    /// Indexing the shared quest list by level - 1 relies on MissionConstructor having added quests
    /// in level order. Only completed tasks get recoloured, so without ReturnImageMainMenu the
    /// previous level's complete tints would stay.
    /// </summary>
    public void ShowQuest()
    {


        level = System.Convert.ToInt32(gm.GetLevelSelected());

        levelText.text = "STAGE " + level;
        PowerupEvaluator();

        missionAText.text = quest.GetQuest()[level - 1].GetFirst();
        missionBText.text = quest.GetQuest()[level - 1].GetSecond();
        missionCText.text = quest.GetQuest()[level - 1].GetThird();

        if (pData.GetMissionLevelProgress(level - 1)[0].Equals("True"))
        {
            missionAImage.color = completeCol;
        }
        if (pData.GetMissionLevelProgress(level - 1)[1].Equals("True"))
        {
            missionBImage.color = completeCol;
        }
        if (pData.GetMissionLevelProgress(level - 1)[2].Equals("True"))
        {
            missionCImage.color = completeCol;
        }

        dev.Log("Progress for " + level + " : " + pData.GetLevelProgress()[level - 1]);


    }

    /// <summary>
    /// Puts all three images back to the incomplete tint, since ShowQuest never sets that tint.
    /// </summary>
    public void ReturnImageMainMenu()
    {
        missionAImage.color = incompleteCol;
        missionBImage.color = incompleteCol;
        missionCImage.color = incompleteCol;

    }


	public void ReturnMainMenu(){
		async.allowSceneActivation = true;
	}

    /// <summary>
    /// Clears saved progress and types and zeroes stars and the shared quest counter, then saves.
    /// Setting MissionCreated to 0 makes MissionConstructor build fresh quests through
    /// StartMission.
    /// </summary>
    public void ResetProgress()
    {
        pData.SetProgress("", false);
        pData.SetTypes("", false);

		pData.UpdateStars = 0;
		mc.SetQuestCount(0);
        
        
        pData.SaveData();

        PlayerPrefs.SetInt("MissionCreated", 0);
    }

    /// <summary>
    /// Shows the saved ability choices. An unrecognised basic or special value leaves that sprite
    /// unchanged. The magnet and double-coin icons show only for the exact string "true".
    /// </summary>
    private void PowerupEvaluator()
    {
        if (PlayerPrefs.GetString("basicAbility").Equals("Jump"))
        {
            basicImg.sprite = jumpSprite;
        }
        else if (PlayerPrefs.GetString("basicAbility").Equals("Phase"))
        {
            basicImg.sprite = phaseSprite;
        }

        if (PlayerPrefs.GetString("specialAbility").Equals("Missiles"))
        {
            specialImg.sprite = missileSprite;
        }
        else if (PlayerPrefs.GetString("specialAbility").Equals("Slow Time"))
        {
            specialImg.sprite = slowSprite;
        }
        else if (PlayerPrefs.GetString("specialAbility").Equals("MegaJump"))
        {
            specialImg.sprite = megaSprite;
        }

        if (PlayerPrefs.GetString("useMagnet").Equals("true"))
        {
            magnetImg.SetActive(true);
        }
        else
        {
            magnetImg.SetActive(false);
        }

        if (PlayerPrefs.GetString("use2xCoins").Equals("true"))
        {
            doubleImg.SetActive(true);
        }
        else
        {
            doubleImg.SetActive(false);
        }

    }



}
