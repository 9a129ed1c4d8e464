/*
 * Keeps seven groups of achievement flags in memory and mirrors them to a binary file in the
 * persistent data folder. Each reader or writer first reloads the whole file, then returns or
 * changes one group, and writers save the whole set back, so between calls the file holds the
 * current values. If the file is missing, LoadData builds an all-false set and saves it. Start and
 * Update use PlayerPrefs keys to build that default set once: the panel is shown on one frame, the
 * defaults are created on a later frame, and CreateAchievements hides the panel again.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class AchievementsIO : MonoBehaviour
{
    public GameObject achievementsPanel;
    /// <summary>
    /// Set by UpdateAchievements and cleared only by ResetUpdateBool, so another component can poll
    /// whether any achievement changed since it last cleared the flag.
    /// </summary>
    private bool updated;
    /// <summary>
    /// These arrays are replaced as a whole by LoadData and CreateAchievements. When
    /// CreateAchievements builds them, level, star, coin, purchase, fail and player-level hold 3,
    /// 4, 5, 4, 5 and 4 entries, and an index past those throws in UpdateAchievements.
    /// </summary>
    private bool[] levelAchievements;
    private bool[] starAchievements;
    private bool[] coinAchievements;
    private bool tutorialAchievement;
    private bool[] purchaseAchievements;
    private bool[] failAchievements;
    private bool[] playerLevelAchievements;

    void Start ()
    {
		// Writes 0 only when ToReset is 1 and the key does not exist yet, so a stored 1 from an
		// earlier creation is kept and Update does nothing.
		if (PlayerPrefs.GetInt("ToReset") == 1 && !PlayerPrefs.HasKey("AchievementsCreated"))
        {
            PlayerPrefs.SetInt("AchievementsCreated", 0);
        }
	}
    void Update()
    {
        // Repeats each frame until CreateAchievements stores AchievementsCreated as 1. The first
        // pass only activates the panel and the next pass creates the defaults, which deactivates
        // it again.
        if (PlayerPrefs.GetInt("ToReset") == 1 && PlayerPrefs.GetInt("AchievementsCreated") == 0)
        {
            if (!achievementsPanel.activeSelf)
            {
                achievementsPanel.SetActive(true);
            }
            else
            {
                CreateAchievements();
            }
        }
    }

    public void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing file, so each save replaces the whole record.
        FileStream file = File.Create(Application.persistentDataPath + "/playerAchievements.cat");

        Achievements data = new Achievements();
        data.levelAchievement = levelAchievements;
        data.starAchievement = starAchievements;
        data.coinAchievement = coinAchievements;
        data.tutorialAchievement = tutorialAchievement;
        data.purchaseAchievements = purchaseAchievements;
        data.failAchievements = failAchievements;
        data.playerLevelAchievements = playerLevelAchievements;

        bf.Serialize(file, data);
        file.Close();
    }

    public void LoadData()
    {
        // A missing file is treated as a first run: defaults are created and saved instead of
        // read.
        if (File.Exists(Application.persistentDataPath + "/playerAchievements.cat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/playerAchievements.cat", FileMode.Open);
            // The cast expects the file to hold the single Achievements object that SaveData
            // writes.
            Achievements data = (Achievements)bf.Deserialize(file);
            file.Close();
            levelAchievements = data.levelAchievement;
            starAchievements = data.starAchievement;
            coinAchievements = data.coinAchievement;
            tutorialAchievement = data.tutorialAchievement;
            purchaseAchievements = data.purchaseAchievements;
            failAchievements = data.failAchievements;
            playerLevelAchievements = data.playerLevelAchievements;
        }
        else
        {
            Debug.Log("Achievement File Not Found - Creating!");
            CreateAchievements();
        }
    }

    /// <summary>
    /// achievement picks a group by its exact, case-sensitive name, and index is ignored for
    /// "Tutorial". An unknown name changes no flag, but updated is still set and the file is still
    /// rewritten. Example: ("Coin", true, 2) reloads the file, sets the third coin flag and saves.
    /// </summary>
    public void UpdateAchievements(string achievement, bool value, int index)
    {
        // Reloading first keeps values that earlier calls saved from being overwritten by stale
        // fields.
        LoadData();
        switch (achievement)
        {
            case "Level":
                levelAchievements[index] = value;
                break;
            case "Star":
                starAchievements[index] = value;
                break;
            case "Coin":
                coinAchievements[index] = value;
                break;
            case "Tutorial":
                tutorialAchievement = value;
                break;
            case "Purchases":
                purchaseAchievements[index] = value;
                break;
            case "Fail":
                failAchievements[index] = value;
                break;
            case "PlayerLevel":
                playerLevelAchievements[index] = value;
                break;
        }
        updated = true;
        SaveData();
    }

    public bool GetUpdateBool()
    {
        return updated;
    }
    public void ResetUpdateBool()
    {
        updated = false;
    }

    /// <summary>
    /// Choices 1–3 and 5–7 map to the array groups. There is no case 4, because the tutorial flag
    /// is a single bool read through GetTutorialAchievement, so 4 or any other number returns null.
    /// The caller receives the array held in the field, not a copy.
    /// </summary>
    public bool[] GetAchievements(int choice)
    {
        LoadData();
        switch(choice)
        {
            case 1:
                return levelAchievements;
            case 2:
                return starAchievements;
            case 3:
                return coinAchievements;
            case 5:
                return purchaseAchievements;
            case 6:
                return failAchievements;
            case 7:
                return playerLevelAchievements;
            default:
                return null;
        }
    }

    public bool GetTutorialAchievement()
    {
        LoadData();
        return tutorialAchievement;
    }

    public void ShowAchievements()
    {
        achievementsPanel.SetActive(!achievementsPanel.activeSelf);
    }

    public void ResetAchievements()
    {
        CreateAchievements();
    }
    /// <summary>
    /// Builds an all-false set, saves it, stores AchievementsCreated as 1 so Update stops, and
    /// hides the panel. It is reached from LoadData when the file is missing, from
    /// ResetAchievements and from Update.
    /// </summary>
    private void CreateAchievements()
    {
        bool[] levelAchievements = new bool[] { false, false, false };
        bool[] starAchievements = new bool[] { false, false, false, false };
        bool[] coinAchievements = new bool[] { false, false, false, false, false };
        bool tutorialAchievement = false;
        bool[] purchaseAchievements = new bool[] { false, false, false, false };
        bool[] failAchievements = new bool[] { false, false, false, false, false };
        bool[] playerLevelAchievements = new bool[] { false, false, false, false };

        this.levelAchievements = levelAchievements;
        this.starAchievements = starAchievements;
        this.coinAchievements = coinAchievements;
        this.tutorialAchievement = tutorialAchievement;
        this.purchaseAchievements = purchaseAchievements;
        this.failAchievements = failAchievements;
        this.playerLevelAchievements = playerLevelAchievements;

        SaveData();
        
        PlayerPrefs.SetInt("AchievementsCreated", 1);
        Debug.Log("Achievements Created");
        achievementsPanel.SetActive(false);
    }

}

/// <summary>
/// BinaryFormatter writes objects of this type by field name, so renaming or retyping a field can
/// stop files saved earlier from loading.
/// </summary>
[System.Serializable]
class Achievements
{
    public bool[] levelAchievement;
    public bool[] starAchievement;
    public bool[] coinAchievement;
    public bool tutorialAchievement;
    public bool[] purchaseAchievements;
    public bool[] failAchievements;
    public bool[] playerLevelAchievements;
}
