/*
 * Counts the completed tasks for the level named by this object and shows the one star object
 * matching that count, so two tasks activate stars[1].
 */
using UnityEngine;

public class StarController : MonoBehaviour {

    public GameObject[] stars;
    public PlayerDataController pData;

    private int starsAchieved;

	void Start () {

        int level = System.Convert.ToInt32(gameObject.name);

        for (int i = 0; i < 3; i++) {
            if (pData.GetMissionLevelProgress(level-1)[i].Equals("True"))
            {
                starsAchieved++;
            }

        }

        // With no task done nothing is shown, which avoids indexing stars[-1].
        if(starsAchieved > 0)
        {
            stars[starsAchieved - 1].SetActive(true);
        }

    }

}
