/*
 * Handles the help screen buttons: it shows one help section at a time with its title highlighted,
 * closes the help overlay, and sets the stored tutorial flag back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HelpGUI : MonoBehaviour {

    //PANELS
    [Header("HELP MENUS")]
    public GameObject[] helpPanels;
    public Text[] helpTitles;

    public GameObject helpPanel;
    public GameObject dimPanel;

    //METHODS
    public void GoToMenu(int menuId)
    {
        for (int i = 0; i < helpPanels.Length; i++)
        {
            // menuId starts at 1, so GoToMenu(2) shows helpPanels[1] with a green title and hides
            // every other panel with a grey title; helpTitles needs at least as many entries as
            // helpPanels.
            if (menuId-1 == i)
            {
                helpPanels[i].SetActive(true);
                helpTitles[i].color = new Color32(39, 220, 149, 255);
            }
            else
            {
                helpTitles[i].color = new Color32(50, 50, 50, 255);
                helpPanels[i].SetActive(false);
            }
                
        }
    }
    public void ReturnMain()
    {
        helpPanel.SetActive(false);
        dimPanel.SetActive(false);
    }

    public void ResetTutorial()
    {
        PlayerPrefs.SetInt("tutorialCompleted", 0);
    }
}
