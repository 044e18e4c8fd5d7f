/*
 * Runs the first-run intro scene. A three-second loading screen leads to a country picker, and
 * picking a country sets a material on the plane and enables this object's Animator two seconds
 * later. VoiceStart, TouchToContinue, SelctCounty and btnUserName are public entry points.
 * btnUserName opens the on-screen keyboard, and Update polls it until it is done, then saves the
 * name and a "once" flag to PlayerPrefs and loads the Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class CutScene : MonoBehaviour
{
    public GameObject[] imgs;

    public GameObject plane;
    public GameObject touchtocontinue;
    public GameObject loading;
    public GameObject countryPanel;
    public Material[] mat;

    TouchScreenKeyboard keyboard;

	// Use this for initialization
	void Start () {
        // Restores normal time in case an earlier scene left it at zero; WaitForSeconds uses
        // scaled time, so LoadNow would otherwise never finish.
        Time.timeScale = 1;
        loading.SetActive(true);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(LoadNow());
	}
    IEnumerator LoadNow() {

        yield return new WaitForSeconds(3f);
        loading.SetActive(false);
        countryPanel.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
	
        // keyboard stays null until btnUserName opens it. Setting "once" to 1 is what makes the
        // loading script skip this cutscene on later launches.
        if (keyboard!=null && keyboard.done)
        {
            PlayerPrefs.SetInt("once", 1);
            PlayerPrefs.SetString("P_Name", keyboard.text);
            PlayerPrefs.Save();
            loading.SetActive(true);
            SceneManager.LoadScene("Loading");
        }
	}
    public void VoiceStart()
    {
        GetComponent<AudioSource>().enabled = true;
        StartCoroutine(startPics());
    }
    /// <summary>
    /// Shows imgs[0] to imgs[3] one at a time after a 5 s delay, the first three for 6 s each and
    /// the last for 4 s, so the sequence ends 27 s (5+6+6+6+4) after VoiceStart. imgs needs at
    /// least four entries.
    /// </summary>
    IEnumerator startPics()
    {
        yield return new WaitForSeconds(5f);
        imgs[0].SetActive(true);
        yield return new WaitForSeconds(6f);
        imgs[0].SetActive(false);
        imgs[1].SetActive(true);
        yield return new WaitForSeconds(6f);
        imgs[1].SetActive(false);
        imgs[2].SetActive(true);
        yield return new WaitForSeconds(6f);
        imgs[2].SetActive(false);
        imgs[3].SetActive(true);
        yield return new WaitForSeconds(4f);
        imgs[3].SetActive(false);
    }
    public void TouchToContinue()
    {
        touchtocontinue.SetActive(true);
        
    }
    public void SelctCounty(int index)
    {
        PlayerPrefs.SetInt("Country", index);
        // index must be a valid slot in mat.
        plane.gameObject.GetComponent<SkinnedMeshRenderer>().material = mat[PlayerPrefs.GetInt("Country")];
        countryPanel.SetActive(false);
        loading.SetActive(true);
        // Invoke by name runs StartcamAnim after 2 s of scaled time while the loading panel covers
        // the gap.
        Invoke("StartcamAnim", 2f);
    }
    void StartcamAnim()
    {
        loading.SetActive(false);
        GetComponent<Animator>().enabled = true;
        
    }
    public void btnUserName()
    {
        touchtocontinue.SetActive(false);

        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
        
    }
}
