using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the level picked on the level select and, in a level, whether the finish was reached;
/// shows the level's end panels through their Animator flags.
/// </summary>
public class GameManager : MonoBehaviour
{
    public Animator panelAnim;

    private string levelSelected;
    private bool levelFinished;

    /// <summary>
    /// Level buttons are named by their level number.
    /// </summary>
    public void SetLevelSelected(GameObject levelButton)
    {
        levelSelected = levelButton.name;
    }

    public string GetLevelSelected()
    {
        return levelSelected;
    }

    /// <summary>
    /// Level scenes are named by their number.
    /// </summary>
    public void PlayLevel()
    {
        SceneManager.LoadScene(levelSelected);
    }

    public void FinishLevel()
    {
        levelFinished = true;
    }

    public bool HasLevelFinished()
    {
        return levelFinished;
    }

    public void ShowLevelComplete()
    {
        panelAnim.SetBool("showLevelComplete", true);
    }

    public void ShowLevelFail()
    {
        panelAnim.SetBool("showLevelFail", true);
    }
}
