/*
 * Routes app start. On the first launch, while PlayerPrefs "once" is still 0, it goes straight to
 * the CutScene scene. Later launches show ads, step through four loading messages over 7 s while
 * the slider grows, then load the next build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

    public string[] LoadText;
    public Text txtLoad;
    public Slider slidee;
    bool load;
	// Use this for initialization
	void Start () {
         Time.timeScale = 1;
        txtLoad.text = "";
        load = false;
        // GetInt returns 0 for a missing key, and CutScene sets it to 1 after the name is entered,
        // so only the first run sees the cutscene.
        if(PlayerPrefs.GetInt("once") == 0)
        {
            txtLoad.text = "Loading";
            SceneManager.LoadScene("CutScene");
        }
        else
        {
            txtLoad.text = "";
            AdsManager.instance.ShowBanner();
            AdsManager.instance.ShowRectangle();
            StartCoroutine(StartLoad());
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (load)
        {
            // The slider grows by 0.5 per frame, so its speed depends on frame rate: at 60 fps it
            // adds 30 per second.
            slidee.value += 0.5f;
        }
	}
    IEnumerator StartLoad()
    {
        load = true;
        // LoadText needs at least four entries; the waits total 7 s before the scene after this
        // one in build order is loaded.
        txtLoad.text = LoadText[0];
        yield return new WaitForSeconds(2);
        txtLoad.text = "";
        txtLoad.text = LoadText[1];
        yield return new WaitForSeconds(2);
        txtLoad.text = "";
        txtLoad.text = LoadText[2];
        yield return new WaitForSeconds(2);
        txtLoad.text = "";
        txtLoad.text = LoadText[3];
        yield return new WaitForSeconds(1);
        slidee.value = 100;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }
}
