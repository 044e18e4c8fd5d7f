/*
 * Level-select screen for two chapters. Start hides the lock overlays for levels already reached,
 * using the build index saved by GameManager.Next. LoadLevel maps a 0–9 button index to a scene
 * build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Levels : MonoBehaviour {
    
    public GameObject[] lvlLocks, lvlLocks2;
    public GameObject Loading;

    public GameObject chapter1, chapter2;

    // Use this for initialization
    void Start () {
		if(chapter1.activeSelf)
        {
            // Level1 holds the last finished build index, and subtracting 1 gives the highest
            // unlocked slot. Finishing build index 4 (slot 2) gives 3, so locks 0–3 are hidden and
            // the next level opens.
            int Level_no = PlayerPrefs.GetInt("Level1")-1;
            for (int i = 0; i <= Level_no; i++)
            {
                lvlLocks[i].gameObject.SetActive(false);
            }
        }
        else if (chapter2.activeSelf)
        {
            // Chapter 2 scenes start at build index 11, so finishing index 11 (slot 0) gives 1 and
            // hides locks 0 and 1.
            int Level_no = PlayerPrefs.GetInt("Level2") - 10;
            for (int i = 0; i <= Level_no; i++)
            {
                lvlLocks2[i].gameObject.SetActive(false);
            }
        }
        
        Loading.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadLevel(int getLevel)
    {
        if (chapter1.activeSelf)
        {
            if (getLevel >= 0 && getLevel <= 9)
            {
                // Slot 0 is build index 2 in chapter 1 and 11 in chapter 2. LoadScene completes at
                // the end of the frame, so the ad and loading-panel calls below still run.
                SceneManager.LoadScene(getLevel + 2);
            }
        }
        else if (chapter2.activeSelf && getLevel >= 0 && getLevel <= 9)
        {
            SceneManager.LoadScene(getLevel + 11);
        }
        AdsManager.instance.HideRectangle();
        AdsManager.instance.HideBanner();
        AdsManager.instance.LoadShowInterstitial();
        Loading.SetActive(true);
    }
}
