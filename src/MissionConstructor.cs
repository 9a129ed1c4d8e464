/*
 * Builds one quest per level, one level object at a time in level order, using a static counter
 * that all level objects share. On the first run (MissionCreated 0) each level adds a blank quest,
 * which also writes the saved progress and type strings. Once every level has a quest,
 * MissionCreated becomes 1. On later runs each level rebuilds its quest from the saved flags
 * instead. The level number comes from the object's name and the level count from the number of
 * pages.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionConstructor : MonoBehaviour
{

    /// <summary>
    /// Picks which of the four quest templates this level uses; a value outside 1 to 4 matches no
    /// case and adds no quest.
    /// </summary>
    public int missionType;
    /// <summary>
    /// Static and shared by every level's instance. It holds the index of the next level due a
    /// quest, which makes the quests go in level order.
    /// </summary>
    private static int questCount = 0;
    private int level;
    private int totalLevels = 6;

    public Quests quests;
    public PlayerDataController pData;
    public LevelGUI levelGui;

    private List<Quests> qu;

    private bool questCreated;

    void Start()
    {
        if (!PlayerPrefs.HasKey("MissionCreated"))
        {
            PlayerPrefs.SetInt("MissionCreated", 0);
        }

        // Each level object is named by its number: "7" gives level 7 and quest index 6. A
        // non-numeric name makes Convert.ToInt32 throw.
        level = System.Convert.ToInt32(gameObject.name);

        // Eighteen levels per page, so 2 pages give totalLevels 36.
        totalLevels = levelGui.pages.Length * 18;


        // While quests are first being built, every page is shown so each level object is active
        // and its Update can take its turn.
        if (PlayerPrefs.GetInt("MissionCreated") == 0)
        {
            for (int i = 0; i < levelGui.Getpages().Length; i++)
            {
                levelGui.Getpages()[i].SetActive(true);
            }
        }


    }


    void Update()
    {

        // Saved missions exist, so this level's quest is rebuilt from stored progress when its
        // turn comes.
        if (PlayerPrefs.GetInt("MissionCreated") == 1)
        {
            if(questCount < totalLevels){
            if ((level-1) == questCount)
            {
                CreateMission(missionType);
                questCount++;
            } }
        }
        else
        {

            // First build: add a fresh quest for this level. After all levels have one, mark
            // missions as created and leave only the first page visible.
            if (questCount < totalLevels)
                {
                    if ((level-1) == questCount)
                    {
                        StartMission(missionType);
                        questCount++;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("MissionCreated", 1);
                    Debug.Log("Created Missions for all levels");

                    for (int i = 0; i < levelGui.Getpages().Length; i++)
                    {
                        levelGui.Getpages()[i].SetActive(false);
                    }

                    levelGui.Getpages()[0].SetActive(true);

                    
                }

            
        }


    }

    /// <summary>
    /// Reads the four saved flags for the quest at questCount, which equals level - 1 here;
    /// Convert.ToBoolean parses the stored "True"/"False" text. AddQuest stores no progress on this
    /// path because MissionCreated is 1.
    /// </summary>
    private void CreateMission(int type)
    {


        switch (type)
        {

            case 1:
                qu = quests.AddQuest("Collect 20 coins", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[0]), "Reach 50% Progress",
                System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[1]), "Beat The Level!", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[2]),
                 System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[3]), type);
                break;
            case 2:
                qu = quests.AddQuest("Collect 35 coins", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[0]), "Use 2 Jumps",
        System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[1]), "Beat The Level!", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[2]),
         System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[3]), type);
                break;
            case 3:
                qu = quests.AddQuest("Collect 15 coins", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[0]), "Beat level with no abilities",
        System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[1]), "Beat The Level!", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[2]),
         System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[3]), type);
                break;
            case 4:
                qu = quests.AddQuest("Collect 25 coins", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[0]), "Beat level with no special abilities",
        System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[1]), "Beat The Level!", System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[2]),
         System.Convert.ToBoolean(pData.GetMissionLevelProgress(questCount)[3]), type);
                break;
        }


    }

    /// <summary>
    /// Adds a quest with all flags false. MissionCreated is 0 on this path, so AddQuest also
    /// appends its progress and type entries to the saved strings.
    /// </summary>
    public void StartMission(int type)
    {
        switch (type)
        {

            case 1:
            Debug.Log("Mission for Level: " + level + " of type: 1 at Index: " + quests.GetQuestCount());
                qu = quests.AddQuest("Collect 20 coins", false, "Reach 50% Progress", false, "Beat The Level!", false, false, type);

                Debug.Log(pData.GetProgress());

                break;
            case 2:
                Debug.Log("Mission for Level: " + level + " of type: 2 at Index: " + quests.GetQuestCount());
                qu = quests.AddQuest("Collect 35 coins", false, "Use 2 Jumps", false, "Beat The Level!", false, false, type);

                Debug.Log(pData.GetProgress());                
                break;
            case 3:
                Debug.Log("Mission for Level: " + level + " of type: 3 at Index: " + quests.GetQuestCount());
                qu = quests.AddQuest("Collect 15 coins", false, "Beat level with no powerups", false, "Beat The Level!", false, false, type);

                Debug.Log(pData.GetProgress());

                break;
            case 4:
                Debug.Log("Mission for Level: " + level + " of type: 4 at Index: " + quests.GetQuestCount());
                qu = quests.AddQuest("Collect 25 coins", false, "Beat level with no special abilities", false, "Beat The Level!", false, false, type);

                Debug.Log(pData.GetProgress());
                break;
        }



    }

    /// <summary>
    /// Sets the shared counter, for example to 0 from ResetProgress, so quests are built again
    /// starting from level 1.
    /// </summary>
    public void SetQuestCount(int reset)
    {
        questCount = reset;
    }




}
