/*
 * Stores inbox rewards as two parallel arrays, text messages and integer values, in a binary file
 * in the persistent data folder. Each public operation reloads the file, then edits or returns the
 * arrays, and edits save both back, so the entry at position i in one array stays paired with
 * position i in the other. The PlayerPrefs key InboxCreated controls creation. Start sets it to 0
 * when it is absent, Update creates an empty inbox while it is 0, and ResetInbox sets it back to 0
 * so that the next frame wipes the inbox.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class InboxIO : MonoBehaviour
{
    /// <summary>
    /// Parallel to inboxRewards: both arrays are grown and shrunk together, and the message at
    /// index i labels the value at index i.
    /// </summary>
    private string[] inboxMessages;
    private int[] inboxRewards;

    void Start()
    {
        if (!PlayerPrefs.HasKey("InboxCreated"))
        {
            PlayerPrefs.SetInt("InboxCreated", 0);
        }
    }
    void Update()
    {
        // Reads PlayerPrefs each frame, but CreateInbox stores 1, so creation runs only once per
        // reset.
        if (PlayerPrefs.GetInt("InboxCreated") == 0)
        {
            CreateInbox();
        }
    }

    public void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates, so the saved arrays replace the whole previous inbox.
        FileStream file = File.Create(Application.persistentDataPath + "/inboxIO.cat");
        Inbox data = new Inbox();
        data.inboxRewardMsgs = inboxMessages;
        data.inboxRewardValues = inboxRewards;
        bf.Serialize(file, data);
        file.Close();
    }

    public void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + "/inboxIO.cat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/inboxIO.cat", FileMode.Open);
            // The cast expects the single Inbox object that SaveData writes.
            Inbox data = (Inbox)bf.Deserialize(file);
            file.Close();

            inboxMessages = data.inboxRewardMsgs;
            inboxRewards = data.inboxRewardValues;
        }
        else
        {
            Debug.Log("ERROR - Creating New Inbox Data File");
            CreateInbox();
        }
    }

    /// <summary>
    /// Appends only when the file already exists. Otherwise the reward is logged as an error and
    /// dropped. Message and value go to the end of their arrays, so their indices stay paired.
    /// </summary>
    public void AddReward(string message, int value)
    {
        if (File.Exists(Application.persistentDataPath + "/inboxIO.cat"))
        {
            LoadData();
            int count = inboxMessages.Length;
            if (count >= 0)
            {
                var inboxMsgs = inboxMessages.ToList();
                var inboxVals = inboxRewards.ToList();
                inboxMsgs.Add(message);
                inboxVals.Add(value);
                inboxMessages = inboxMsgs.ToArray();
                inboxRewards = inboxVals.ToArray();
                SaveData();
            }
            Debug.Log(message);
        }
        else
            Debug.Log("Error! File not found");
    }

    /// <summary>
    /// Removes only the first entry whose message equals messageToDelete exactly, together with the
    /// value at the same index. If no message matches, it returns without saving. Example: messages
    /// [A, B, A] with A deleted leave [B, A] and their two matching values.
    /// </summary>
    public void DeleteReward(string messageToDelete)
    {
        LoadData();
        var msgsToDelete = inboxMessages.ToList();
        var valsToDelete = inboxRewards.ToList();
        var index = msgsToDelete.IndexOf(messageToDelete);
        if (index < 0)
            return;

        int count = inboxMessages.Length;

        List<string> msgToKeep = new List<string>();
        List<int> valToKeep = new List<int>();
        // Copies every pair except the matched index into new lists, keeping their order.
        for (int i=0; i < count; i++)
        {
            if (i != index)
            {
                msgToKeep.Add(msgsToDelete[i]);
                valToKeep.Add(valsToDelete[i]);
            }
        }

        for (int i=0; i < msgsToDelete.Count; i++)
        {
            var tempMsg = msgsToDelete[i];
            var tempVal = valsToDelete[i];
            msgsToDelete.Remove(tempMsg);
            valsToDelete.Remove(tempVal);
        }
        for (int i=0; i < msgToKeep.Count; i++)
        {
            msgsToDelete.Add(msgToKeep[i]);
            valsToDelete.Add(valToKeep[i]);
        }
        // The kept lists become the stored arrays that SaveData writes.
        inboxMessages = msgToKeep.ToArray();
        inboxRewards = valToKeep.ToArray();
        SaveData();
        Debug.Log("Prize has been removed");
    }

    /// <summary>
    /// Uses empty arrays, not null, so the Length and ToList calls in AddReward and DeleteReward
    /// work on a fresh inbox.
    /// </summary>
    private void CreateInbox()
    {
        string[] msgs = new string[] { };
        int[] vals = new int[] { };
        inboxMessages = msgs;
        inboxRewards = vals;
        SaveData();
        PlayerPrefs.SetInt("InboxCreated", 1);
        Debug.Log("Inbox file created");
    }

    public string[] GetMessages()
    {
        LoadData();
        return inboxMessages;
    }
    public int[] GetRewards()
    {
        LoadData();
        return inboxRewards;
    }
    public void ResetInbox()
    {
        PlayerPrefs.SetInt("InboxCreated", 0);
    }
}

/// <summary>
/// BinaryFormatter writes this type by field name, so renaming a field can stop saved inboxes from
/// loading.
/// </summary>
[System.Serializable]
class Inbox
{
    public string[] inboxRewardMsgs;
    public int[] inboxRewardValues;
}
