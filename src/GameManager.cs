/*
 * Runs a level's end, pause and exit flow. Other scripts report a result by setting the static
 * winflag or looseflag. Update clears the flag and starts a coroutine that shows an ad and, 2 s
 * later, shows the win or lose panel, hides the map and HUD, plays bgclip and freezes time. Next
 * records progress in PlayerPrefs and sets next1 or next2 so the menu scene (build index 1) can
 * open the matching level panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameObject PausePanel, LoosePanel, WinPanel, map, Countandhealth, SoundObject,Loading;
    /// <summary>
    /// These are static so any script can set them without a reference. Start resets them because
    /// statics keep their value across scene loads.
    /// </summary>
    public static bool winflag, looseflag;
    public Slider HealthSlider;
    public Text HealthPercent;

    public AudioClip bgclip;
    public static bool next1,next2;
    void Awake()
    {
        // Statics survive scene loads, so the chapter request flags are cleared whenever this
        // object wakes.
        next1 = false;
        next2 = false;
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        winflag = false;
        looseflag = false;
        Loading.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the flag before starting the coroutine means the coroutine starts only once,
        // even though Update runs every frame.
        if (winflag)
        {
            winflag = false;
                StartCoroutine(ShowWin());
        }
        if (looseflag)
        {
            looseflag = false;
                StartCoroutine(ShowLoose());
        }
        // Escape opens the pause panel only when no pause, win or lose panel is already showing.
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.Escape) && !PausePanel.activeInHierarchy && !WinPanel.activeInHierarchy && !LoosePanel.activeInHierarchy)
        {
            Pause();
        }
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so the waits must finish before timeScale is set to 0,
    /// which is why freezing is the last step.
    /// </summary>
    IEnumerator ShowWin()
    {
        yield return new WaitForSeconds(1f);
        AdsManager.instance.ShowUnityPelvaFenADS();
        yield return new WaitForSeconds(1f);
        WinPanel.SetActive(true);
        map.SetActive(false);
        Countandhealth.SetActive(false);
        PanelsSound();
        Time.timeScale = 0;
    }
    IEnumerator ShowLoose()
    {
        yield return new WaitForSeconds(1f);
        AdsManager.instance.ShowUnityPelvaFenADS();
        yield return new WaitForSeconds(1f);
        LoosePanel.SetActive(true);
        map.SetActive(false);
        Countandhealth.SetActive(false);
        PanelsSound();
        Time.timeScale = 0;
    }
    // Call this Function with 'Replay' Button
    public void Replay()
    {
        Loading.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    //Call This function with 'Puase' button
    public void Pause()
    {
        PausePanel.SetActive(true);
        map.SetActive(false);
        Countandhealth.SetActive(false);
        PanelsSound();
        AdsManager.instance.ShowUnityPelvaFenADS();
        Time.timeScale = 0;
    }
    //Call This function with 'Resume' button
    public void Resume()
    {
        PausePanel.SetActive(false);
        map.SetActive(true);
        Countandhealth.SetActive(true);
        // Resume is the only method here that sets timeScale back to 1.
        Time.timeScale = 1;

    }
    // call this function with 'Home' button
    public void Home()
    {
        Loading.SetActive(true);
        PlayerPrefs.SetInt("Home", 1);
        SceneManager.LoadScene(1);
    }
    //Call this function with 'Next' button
    public void Next()
    {
        Loading.SetActive(true);
        // Build indices 2–10 are chapter 1 levels and 11–20 are chapter 2, matching the +2 and +11
        // offsets in Levels.LoadLevel. The finished level's build index is saved; for example,
        // finishing index 4 stores Level1 = 4.
        int h= SceneManager.GetActiveScene().buildIndex;
        if(h>=2 && h<11)
        {
            next1 = true;
            PlayerPrefs.SetInt("Level1", h);
        }
        else if(h >=11 && h<21)
        {
            PlayerPrefs.SetInt("Level2", h);
            next2 = true;
        }
        
        SceneManager.LoadScene(1);
    }
    void PanelsSound()
    {
        SoundObject.GetComponent<AudioSource>().clip = bgclip;
        SoundObject.GetComponent<AudioSource>().Play();
    }
}
