/*
 * Runs the loading scene. It starts an async load of WelcomeGUI that is held before activation,
 * and fills a progress bar in random steps that do not track the real load. Once the bar is full
 * it waits for a tap to start a fade animation. OnFadeComplete then opens Signup when no player
 * name is stored, or lets WelcomeGUI activate. Start also records in ToReset whether the player
 * data file exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public Slider slider;
    public CanvasGroup canvasAlpha;
    public string[] hints;
    public Text hintText;
    public Animator hintAnim;
    public Animator fadeAnimation;
    public GameObject tapscreenText;

    private static int prevHint = 0;
    private float vltimer;
    private float timer;
    private float progress;
    private AsyncOperation async;

    void Start()
    {
        // Only the object named "LoadingScene" starts the load. On any other object async stays
        // unassigned.
        if (gameObject.name.Equals("LoadingScene"))
            StartCoroutine(LoadMainMenu());
            
        if (!System.IO.File.Exists(Application.persistentDataPath + "/playerData.cat"))
        {
            Debug.Log("No IOFiles Found - Resetting Game");
            // ToReset 0 means no saved player data. AchievementsIO creates default achievements
            // only when it is 1.
            PlayerPrefs.SetInt("ToReset", 0);
        }
        else
            PlayerPrefs.SetInt("ToReset", 1);
    }

    void Update ()
    {
        VirtualLoadScene();
    }

    IEnumerator LoadMainMenu()
    {
        async = SceneManager.LoadSceneAsync("WelcomeGUI");
        async.allowSceneActivation = false;
        yield return async;
    }

    void VirtualLoadScene()
    {
        vltimer += Time.deltaTime;
        // Each step waits a random 0.1–0.5 s and adds 0.05–0.1 to the bar, so about 10 to 20 steps
        // fill it. Slider clamps the value to its maximum.
        if (vltimer >= timer && slider.value <= 1f)
        {
            timer = Random.Range(0.1f, 0.5f);
            progress = Random.Range(0.05f, 0.1f);
            slider.value += progress;
            vltimer = 0;
        }
        else if (slider.value >= 1f)
        {
            tapscreenText.SetActive(true);
            if (Input.GetMouseButtonDown(0))
            {
                FadeToLevel();
            }
        }
    }

    private void HintRandomiser()
    {
        int hintIndex = Random.Range(0, hints.Length);
        // Redraws until the index differs from the last hint shown. prevHint is static, so it
        // carries across scene loads.
        while (prevHint == hintIndex)
        {
            hintIndex = Random.Range(0, hints.Length);
        }
        prevHint = hintIndex;
        hintText.text = hints[hintIndex];
    }
    public void ReloadHint(int reload)
    {
        hintAnim.SetInteger("reload", reload);
    }

    public void FadeToLevel()
    {
        fadeAnimation.SetInteger("FadeOut", 1);
    }
    public void OnFadeComplete(string scene)
    {
        // Players with no stored name go to Signup, which leaves the held WelcomeGUI load
        // unactivated.
        if (!PlayerPrefs.HasKey("playerName"))
            SceneManager.LoadScene("Signup");
        else
            async.allowSceneActivation = true;
    }
}
