/*
 * Holds three task texts with completion flags, an overall result and a type per quest, and keeps
 * every quest in one static list in the order added. AddQuest is the entry point: it appends a
 * quest and counts it. During the first build it also appends the quest's flags and type to the
 * saved progress and type strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class Quests : MonoBehaviour {

    public PlayerDataController pData;

    /// <summary>
    /// Static, so every Quests instance reads and extends one list; index i holds level i + 1 when
    /// quests are added in level order.
    /// </summary>
    private static List<Quests> quests = new List<Quests>();
    private static int questCount = 0;

    private string firstTask;
    private bool firstComplete;

    private string secondTask;
    private bool secondComplete;

    private string thirdTask;
    private bool thirdComplete;

    private bool tasksComplete;

    private int missionType;

    public Quests(string inFirst, bool inFirstComp, string inSecond, bool inSecComp, string inThird, bool inThirdComp, bool inResult, int type)
    {
        SetFirstMission(inFirst, inFirstComp);
        SetSecondMission(inSecond, inSecComp);
        SetThirdMission(inThird, inThirdComp);

        tasksComplete = inResult;

        missionType = type;
    }

    public void SetFirstMission(string inFirst, bool inFirstComp)
    {
        firstTask = inFirst;
        firstComplete = inFirstComp;

    }

    public void SetSecondMission(string inSecond, bool inSecComp)
    {
        secondTask = inSecond;
        secondComplete = inSecComp;

    }

    public void SetThirdMission(string inThird, bool inThirdComp)
    {
        thirdTask = inThird;
        thirdComplete = inThirdComp;
    }

    public string GetFirst()
    {
        return firstTask;
    }

    public bool GetFirstComplete()
    {
        return firstComplete;
    }

    public void SetFirstComplete(bool inComplete)
    {
        firstComplete = inComplete;
    }

    public string GetSecond()
    {
        return secondTask;
    }

    public bool GetSecondComplete()
    {
        return secondComplete;
    }

    public void SetSecondComplete(bool inComplete)
    {
        secondComplete = inComplete;
    }

    public string GetThird()
    {
        return thirdTask;
    }

    public bool GetThirdComplete()
    {
        return thirdComplete;
    }

    public void SetThirdComplete(bool inComplete)
    {
        thirdComplete = inComplete;
    }

    public bool GetRewardComplete()
    {
        return tasksComplete;
    }

    /// <summary>
    /// Appends a quest and returns the whole shared list. Only while MissionCreated is 0 does it
    /// also record the flags and type. Four false flags with type 2 add "False-False-False-False "
    /// to progress and "2 " to types, matching the "True"/"False" strings that other code compares.
    /// </summary>
    public List<Quests> AddQuest(string inFirst, bool inFirstComp, string inSecond, bool inSecComp, string inThird, bool inThirdComp, bool rewardComplete, int type)
    {
        quests.Add(new Quests(inFirst, inFirstComp, inSecond, inSecComp, inThird, inThirdComp, rewardComplete, type));

        questCount++;

        if(PlayerPrefs.GetInt("MissionCreated") == 0)
        {
            pData.SetProgress(inFirstComp.ToString() + "-" + inSecComp + "-" + inThirdComp + "-" + rewardComplete + " ", true);
            pData.SetTypes(System.Convert.ToString(type) + " ", true);
        }

        return quests;
    }

    public List<Quests> GetQuest()
    {
        return quests;
    }

    public int GetQuestCount()
    {
        return questCount;
    }

    public void SetQuestCount(int count)
    {
        questCount = count;
    }




}
