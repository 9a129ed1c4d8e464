/*
 * Lets a UI call clear the stats in the wired PlayerDataController.
 */
using UnityEngine;

public class StatsGUI : MonoBehaviour
{
    public PlayerDataController pData;

    public void ResetPlayer()
    {
        pData.ResetStats();
    }
}
