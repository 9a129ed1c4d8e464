/*
 * Holds the player's persistent state: coin and powerup counts, powerup upgrade levels and values,
 * mission progress and type strings, lifetime stats, score, level and experience. It saves all of
 * it as three objects written one after another into a binary file. Most methods that read or
 * change a counter call LoadData first and SaveData after. The plain properties only touch fields,
 * so their changes persist only at the next SaveData. Mission progress is a string of
 * space-separated level entries, each made of four dash-separated fields holding "True" or
 * "False".
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class PlayerDataController : MonoBehaviour
{
    private int playerCoins;
    private int jumps;
    private int phase;
    private int megajump;
    private int missiles;
    private int slow;
    private int magnet;
    private int doubleCoins;
    private int magnet_level;
    private int doubleCoin_level;
    private float magnet_value;
    private float double_value;
    /// <summary>
    /// Format written by SetMissionLevelProgress: a space follows every level entry, so splitting
    /// on ' ' yields an empty last element.
    /// </summary>
    private string missionProgress;
    /// <summary>
    /// Space-separated, one entry per level, and GetLevelType reads it with a 1-based level.
    /// </summary>
    private string missionType;
    private int totalStars;
    private int totalWins;
    private int totalLosses;
    private int totalHits;
    private int totalFalls;
    private int totalCoins;
    private int totalPurchases;
    private int totalPowerups;

    private float playerScore;
    private int currentPlayerLevel;
    private int currentLevelExp;

    void Start()
    {
        // Loads only when the file exists. Otherwise the fields stay at zero or null until a
        // LoadData call finds the file missing and saves them.
        if (File.Exists(Application.persistentDataPath + "/playerData.cat"))
        {
            LoadData();
        }
    }

    public void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates, so each save rewrites all three objects.
        FileStream file = File.Create(Application.persistentDataPath + "/playerData.cat");

        PlayerPowerups powers = new PlayerPowerups();
        PlayerMission mission = new PlayerMission();
        PlayerStats stats = new PlayerStats();

        powers.coins = playerCoins;
        powers.jumps = jumps;
        powers.phase = phase;
        powers.megajump = megajump;
        powers.missiles = missiles;
        powers.slow = slow;
        powers.magnet = magnet;
        powers.doubleCoins = doubleCoins;
        powers.doubleCoinLevel = doubleCoin_level;
        powers.magnetLevel = magnet_level;
        powers.magnet_value = magnet_value;
        powers.double_value = double_value;
        mission.missionProgress = missionProgress;
        mission.missionType = missionType;
        mission.totalStars = totalStars;
        stats.totalWins = totalWins;
        stats.totalLosses = totalLosses;
        stats.totalHits = totalHits;
        stats.totalFalls = totalFalls;
        stats.totalCoins = totalCoins;
        stats.totalPurchases = totalPurchases;
        stats.totalPowerups = totalPowerups;
        stats.playerScore = playerScore;
        stats.currentPlayerLevel = currentPlayerLevel;
        stats.currentLevelExp = currentLevelExp;
        // Three objects go into one stream in sequence. LoadData must read them back in this same
        // order and with these types.
        bf.Serialize(file, powers);
        bf.Serialize(file, mission);
        bf.Serialize(file, stats);

        file.Close();
    }

    public void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + "/playerData.cat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/playerData.cat", FileMode.Open);
            // Order and casts must match the three Serialize calls in SaveData.
            PlayerPowerups powers = (PlayerPowerups)bf.Deserialize(file);
            PlayerMission mission = (PlayerMission)bf.Deserialize(file);
            PlayerStats stats = (PlayerStats)bf.Deserialize(file);
            file.Close();

            playerCoins = powers.coins;
            jumps = powers.jumps;
            phase = powers.phase;
            megajump = powers.megajump;
            missiles = powers.missiles;
            slow = powers.slow;
            magnet = powers.magnet;
            doubleCoins = powers.doubleCoins;
            magnet_level = powers.magnetLevel;
            doubleCoin_level = powers.doubleCoinLevel;
            magnet_value = powers.magnet_value;
            double_value = powers.double_value;
            missionProgress = mission.missionProgress;
            missionType = mission.missionType;
            totalStars = mission.totalStars;
            totalWins = stats.totalWins;
            totalLosses = stats.totalLosses;
            totalHits = stats.totalHits;
            totalFalls = stats.totalFalls;
            totalCoins = stats.totalCoins;
            totalPurchases = stats.totalPurchases;
            totalPowerups = stats.totalPowerups;
            playerScore = stats.playerScore;
            currentPlayerLevel = stats.currentPlayerLevel;
            currentLevelExp = stats.currentLevelExp;
        }
        else
        {
            Debug.Log("ERROR - Creating Player Data File");
            // Writes the current field values as the new file. These are zero or null if nothing
            // was loaded yet.
            SaveData();
        }
    }

    /// <summary>
    /// Reads and writes the field only. Nothing is saved until SaveData runs.
    /// </summary>
    public int UpdateCoin
    {
        get { return playerCoins; }
        set { playerCoins = value; }
    }
    public void UpdatePlayerCoins(int coinIncrement)
    {
        LoadData();
        playerCoins += coinIncrement;
        SaveData();
    }

    /// <summary>
    /// A value of 0 is a query: it returns the current count and changes nothing. Any other value,
    /// negative included, is added to the count, and -1 is returned. An unknown ability changes
    /// nothing and also returns -1. Example: ("Magnet", 0) returns the magnet count, and ("Magnet",
    /// -1) subtracts one and returns -1. The file is rewritten in every case.
    /// </summary>
    public int UpdatePowerups(string ability, int value)
    {
        LoadData();
        int returnValue = -1;
        switch (ability)
        {
            case "Jump":
                if (value == 0)
                    returnValue = jumps;
                else
                    jumps += value;
                break;
            case "Phase":
                if (value == 0)
                    returnValue = phase;
                else
                    phase += value;
                break;
            case "Megajump":
                if (value == 0)
                    returnValue = megajump;
                else
                    megajump += value;
                break;
            case "Missile":
                if (value == 0)
                    returnValue = missiles;
                else
                    missiles += value;
                break;
            case "Slow":
                if (value == 0)
                    returnValue = slow;
                else
                    slow += value;
                break;
            case "Magnet":
                if (value == 0)
                    returnValue = magnet;
                else
                    magnet += value;
                break;
            case "Double":
                if (value == 0)
                    returnValue = doubleCoins;
                else
                    doubleCoins += value;
                break;
            default:
                break;
        }
        SaveData();
        return returnValue;
    }
    public int PlayerMagnetLevel
    {
        get { return magnet_level; }
        set { magnet_level = value; }
    }
    public int PlayerDoubleLevel
    {
        get { return doubleCoin_level; }
        set { doubleCoin_level = value; }
    }
    public float PlayerMagnetValue
    {
        get { return magnet_value; }
        set { magnet_value = value; }
    }
    public float PlayerDoubleValue
    {
        get { return double_value; }
        set { double_value = value; }
    }

    public int UpdateStars
    {
        get { return totalStars; }
        set { totalStars = value; }
    }
    public string GetProgress()
    {
        LoadData();
        return missionProgress;
    }
    public string GetTypes()
    {
        LoadData();
        return missionType;
    }
    /// <summary>
    /// level is 1-based here: level 1 reads type index 0.
    /// </summary>
    public string GetLevelType(int level)
    {
        string[] typeProgress = GetTypes().Split(' ');
        return typeProgress[level - 1];
    }
    public string[] GetLevelProgress()
    {
        string[] missionProgress = GetProgress().Split(' ');
        return missionProgress;
    }
    /// <summary>
    /// level is 0-based here, unlike in GetLevelType and SetMissionLevelProgress, so callers pass
    /// the scene number minus one.
    /// </summary>
    public string[] GetMissionLevelProgress(int level)
    {
        string[] missionProgress = GetProgress().Split(' ');
        string[] targetProgress = missionProgress[level].Split('-');
        return targetProgress;
    }
    /// <summary>
    /// level is 1-based. Splits the stored string, replaces one field of that level's entry, and
    /// rebuilds the whole string with a space after each entry. The loop stops one short of the
    /// split length, skipping the empty element after the final space. Example:
    /// "False-False-False-False True-False-False-False " with (2, 1, true) becomes
    /// "False-False-False-False True-True-False-False ". Every entry must have at least four
    /// fields.
    /// </summary>
    public void SetMissionLevelProgress(int level, int index, bool complete)
    {
        string progress = GetProgress();
        string[] missionProgress = progress.Split(' ');
        string[] targetProgress = missionProgress[level-1].Split('-');
        // Cleared here because the loop below rebuilds the string by concatenation.
        this.missionProgress = string.Empty;
        targetProgress[index] = Convert.ToString(complete);
        for (int count = 0; count < missionProgress.Length-1; count++)
        {
            string[] tempMissionProgress = missionProgress[count].Split('-');

            if (level-1 == count)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == 3)
                        this.missionProgress += targetProgress[i];
                    else
                        this.missionProgress += targetProgress[i]+"-";
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == 3)
                        this.missionProgress += tempMissionProgress[i];
                    else
                        this.missionProgress += tempMissionProgress[i]+"-";
                }
            }
            this.missionProgress += " ";
        }
        SaveData();
        // Reads back from the file after saving, so the log shows the stored entry.
        Debug.Log("After: (1)" + GetProgress().Split(' ')[level-1]);
    }
    /// <summary>
    /// Appending concatenates with no separator, so the caller must include the spaces and dashes.
    /// </summary>
    public void SetProgress(string progress, bool append)
    {
        if (!append)
            missionProgress = progress;
        else
            missionProgress += (progress);
        SaveData();
    }
    public void SetTypes(string types, bool append)
    {
        if (!append)
            missionType = types;
        else
            missionType += (types);
        SaveData();
    }

    /// <summary>
    /// Same query-or-add rule as UpdatePowerups: 0 returns the current total, and any other value
    /// is added, with -1 returned. totalCoins has no case here and is raised through
    /// StatCoinUpdate.
    /// </summary>
    public int UpdateStats(string stat, int value)
    {
        LoadData();
        int returnValue = -1;
        switch (stat)
        {
            case "Wins":
                if (value == 0)
                    returnValue = totalWins;
                else
                    totalWins += value;
                break;
            case "Loss":
                if (value == 0)
                    returnValue = totalLosses;
                else
                    totalLosses += value;
                break;
            case "Hits":
                if (value == 0)
                    returnValue = totalHits;
                else
                    totalHits += value;
                break;
            case "Fall":
                if (value == 0)
                    returnValue = totalFalls;
                else
                    totalFalls += value;
                break;
            case "Purchases":
                if (value == 0)
                    returnValue = totalPurchases;
                else
                    totalPurchases += value;
                break;
            case "Powerups":
                if (value == 0)
                    returnValue = totalPowerups;
                else
                    totalPowerups += value;
                break;
            default:
                break;
        }
        SaveData();
        return returnValue;
    }
    /// <summary>
    /// Sets level to 1 and clears experience, score, coins and lifetime stats, then saves. Powerup
    /// counts, upgrade levels, mission strings and the star total are left as they are.
    /// </summary>
    public void ResetStats()
    {
        CurrentPlayerLevel = 1;
        UpdateCurrentExp = 0;
        PlayerScore = 0;
        playerCoins = 0;

        totalWins = 0;
        totalFalls = 0;
        totalHits = 0;
        totalLosses = 0;
        totalPurchases = 0;
        totalPowerups = 0;
        totalCoins = 0;
        SaveData();
    }

    /// <summary>
    /// The setter adds instead of assigning: StatCoinUpdate = 5 raises the total by 5. It is not
    /// saved until SaveData runs.
    /// </summary>
    public int StatCoinUpdate
    {
        get { return totalCoins; }
        set { totalCoins += value; }
    }
    public int CurrentPlayerLevel
    {
        get { return currentPlayerLevel; }
        set { currentPlayerLevel = value; }
    }
    public int UpdateCurrentExp
    {
        get { return currentLevelExp; }
        set { currentLevelExp = value; }
    }
    public float PlayerScore
    {
        get { return playerScore; }
        set { playerScore = value; }
    }
}

#region SAVE_GAME_CLASSES

/// <summary>
/// BinaryFormatter stores these objects by field name, so renaming or retyping a field can stop
/// earlier saves from loading.
/// </summary>
[Serializable]
class PlayerPowerups
{
    public int coins;
    public int jumps;
    public int phase;
    public int megajump;
    public int missiles;
    public int slow;
    public int magnet;
    public int doubleCoins;
    public int magnetLevel;
    public int doubleCoinLevel;
    public float magnet_value;
    public float double_value;
}
[Serializable]
class PlayerMission
{
    public List<Quests> quests;
    public string missionProgress;
    public string missionType;
    public int totalStars;
}
[Serializable]
class PlayerStats
{
    public int totalWins;
    public int totalLosses;
    public int totalHits;
    public int totalFalls;
    public int totalCoins;
    public int totalPurchases;
    public int totalPowerups;
    public float playerScore;
    public int currentPlayerLevel;
    public int currentLevelExp;
}

#endregion
