/*
 * Runs the main menu as a set of panels switched with SetActive: play, chapter and level
 * selection, settings, help, exit, and editing the stored player name and country. Start shows the
 * banner ads, opens a chapter's level panel directly when a finished level set GameManager.next1
 * or next2, and fills the name and flag from PlayerPrefs. ButtonsFunction dispatches the named
 * buttons, and Back moves one step up the panel tree for both Escape and the back button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;





public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Back chooses where to go by checking which of these panels is active, in a fixed order.
    /// </summary>
    public GameObject MainPanel, ChapterPanel, MainLevels, LevelPanel_1, LevelPanel_2, Settings, Help, Exit, Loading, countryImg, editpanel, namePanel, countryPanel, nowcountry;
    public GameObject comingSoon;
    public GameObject CongratsPanel, btnGo;
    public Text Player_Name,prev_name;
    public Text txtCh1, txtCh2, txtCh3;
    public Sprite[] imgs;
    bool isKeyboardopen;
    TouchScreenKeyboard keyboard;
    /// <summary>
    /// Static flags recording the chosen chapter; each Start resets them to false.
    /// </summary>
    public static bool chapterbool1, chapterbool2;
    // Use this for initialization
    void Start()
    {
        chapterbool1 = false;
        chapterbool2 = false;
        AdsManager.instance.ShowBanner();
        AdsManager.instance.ShowRectangle();
        // next1 takes priority when both flags are set. Each flag is cleared after use, so a later
        // return to the menu starts on the main panel.
        if(GameManager.next1)
        {
            print("check it either came into the first chapter");
            MainPanel.SetActive(false);
            MainLevels.SetActive(true);
            LevelPanel_1.SetActive(true);
            LevelPanel_2.SetActive(false);
            GameManager.next1 = false;
        }
        else if(GameManager.next2)
        {
            print("check it either came into the second chapter");
            MainPanel.SetActive(false);
            MainLevels.SetActive(true);
            LevelPanel_1.SetActive(false);
            LevelPanel_2.SetActive(true);
            GameManager.next2 = false;
        }
        // Restores time because GameManager freezes it on win, lose and pause before a scene
        // change can bring the player here.
        Time.timeScale = 1;
        isKeyboardopen = false;
        SetPlayerInfo();
        SetChapterStatus();
    }
    /// <summary>
    /// Shows the Go button 4 s after it starts, measured in scaled time.
    /// </summary>
    IEnumerator btnGoActive()
    {
        yield return new WaitForSeconds(4f);
        btnGo.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // Escape goes through the same Back chain as the on-screen back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
        // isKeyboardopen limits this block to one run per ChangeName; keyboard.done stays true, so
        // without the flag the name would be rewritten every frame.
        if (keyboard != null && keyboard.done && isKeyboardopen)
        {
            prev_name.text = "";
            string s = keyboard.text;
            PlayerPrefs.SetString("P_Name", s);
            prev_name.text = s;
            isKeyboardopen = false;
            PlayerPrefs.Save();
        }
    }
    public void ButtonsFunction(string btnName)
    {
        // Every button shows the loading panel for 1.2 s, including those that only switch panels.
        Loading.SetActive(true);
        Invoke("LoadingFunc", 1.2f);
        if (btnName == "Play")
        {
            MainPanel.SetActive(false);
            ChapterPanel.SetActive(true);
            AdsManager.instance.LoadShowInterstitial();
        }

        else if (btnName == "Chapter1")
        {
            chapterbool1 = true;
            ChapterPanel.SetActive(false);
            MainLevels.SetActive(true);
            LevelPanel_1.SetActive(true);
        }
        else if(btnName =="Chapter2")
        {
            chapterbool2 = true;
            ChapterPanel.SetActive(false);
            MainLevels.SetActive(true);
            LevelPanel_2.SetActive(true);
        }
        else if (btnName == "Chapter3")
        {
            ChapterPanel.SetActive(false);
            MainLevels.SetActive(false);
            comingSoon.SetActive(true);
        }
        else if(btnName == "Setting")
        {
            MainPanel.SetActive(false);
            Settings.SetActive(true);
        }
        else if (btnName == "Help")
        {
            MainPanel.SetActive(false);
            Help.SetActive(true);
        }
        else if(btnName == "Exit")
        {
            AdsManager.instance.ShowPelvaFenUnityADS();
            MainPanel.SetActive(false);
            Exit.SetActive(true);
        }
        else if(btnName == "Edit")
        {
            // The saved country index picks the sprite; PlayerPrefs returns 0 when no country was
            // stored, so the first sprite is the default.
            nowcountry.gameObject.GetComponent<Image>().sprite = imgs[PlayerPrefs.GetInt("Country")];
            MainPanel.SetActive(false);
            editpanel.SetActive(true);
        }
        else if(btnName == "Name")
        {
            prev_name.text = PlayerPrefs.GetString("P_Name");
            editpanel.SetActive(false);
            namePanel.SetActive(true);
        }

        else if (btnName == "Country")
        {
            editpanel.SetActive(false);
            countryPanel.SetActive(true);
        }
       
        else if (btnName == "Yes")
        {
            
            // Application.Quit has no effect when running in the editor.
            Application.Quit();
        }
        else if(btnName == "Rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.survivalgame");
        }
        else if (btnName == "Go")
        {
            CongratsPanel.SetActive(false);
            MainPanel.SetActive(true);
        }
       
    }
    // if we click on back button it pass this function
    // in main scene it changes to exit panel , in levels it changes to chapter panel
    // in exit panel we click on back it change back to main Panel
    public void Back()
    {
        // The first active panel in this order decides the step. Main leads to Exit; level panels
        // and coming soon lead to the chapter panel; edit returns to main after refreshing the
        // name; country and name return to edit.
        if (MainPanel.activeInHierarchy)
        {
            MainPanel.SetActive(false);
            Exit.SetActive(true);
            AdsManager.instance.ShowPelvaFenUnityADS();
        }
        else if (LevelPanel_1.activeInHierarchy)
        {
            LevelPanel_1.SetActive(false);
            MainLevels.SetActive(false);
            ChapterPanel.SetActive(true);
        }
        else if(LevelPanel_2.activeInHierarchy)
        {
            LevelPanel_2.SetActive(false);
            MainLevels.SetActive(false);
            ChapterPanel.SetActive(true);
        }
        else if(Settings.activeInHierarchy)
        {
            Settings.SetActive(false);
            MainPanel.SetActive(true);
        }
        else if (Help.activeInHierarchy)
        {
            Help.SetActive(false);
            MainPanel.SetActive(true);
        }
        else if (ChapterPanel.activeInHierarchy)
        {
            ChapterPanel.SetActive(false);
            MainPanel.SetActive(true);
        }
        else if (comingSoon.activeInHierarchy)
        {
            comingSoon.SetActive(false);
            MainLevels.SetActive(false);
            ChapterPanel.SetActive(true);
        }
        else if (Exit.activeInHierarchy)
        {
            // Backing out of the exit prompt shows an interstitial before returning to the main
            // panel.
            AdsManager.instance.LoadShowInterstitial();
            Exit.SetActive(false);
            MainPanel.SetActive(true);
            
        }
        else if(editpanel.activeInHierarchy)
        {
            // Refreshes the main panel's name label, since ChangeName may have saved a new name
            // while the edit panel was open.
            Player_Name.text =  "";
            Player_Name.text = PlayerPrefs.GetString("P_Name");
            editpanel.SetActive(false);
            MainPanel.SetActive(true);
        }
        else if(countryPanel.activeInHierarchy)
        {
            countryPanel.SetActive(false);
            editpanel.SetActive(true);
        }
        else if(namePanel.activeInHierarchy)
        {
            namePanel.SetActive(false);
            editpanel.SetActive(true);

        }
    }
    void SetPlayerInfo()
    {
        // imgs needs a sprite for every index SelctCounty can store, because CutScene and
        // flagscript use the same "Country" index to pick materials.
        countryImg.gameObject.GetComponent<Image>().sprite = imgs[PlayerPrefs.GetInt("Country")];
        Player_Name.text = "";
        Player_Name.text = PlayerPrefs.GetString("P_Name");
    }
    void SetChapterStatus()
    {
        int savedLevel = PlayerPrefs.GetInt("Lev");
        if(savedLevel < 9)
        {
            
        }
        else if(savedLevel >= 9 && savedLevel < 19)
        {
            
        }
        else if(savedLevel >= 19)
        {
            
        }
    }

    /// <summary>
    /// Target of the Invoke calls that hide the loading panel after a fixed delay.
    /// </summary>
    void LoadingFunc()
    {
        Loading.SetActive(false);
    }
    public void SelctCounty(int index)
    {
        // Saving first lets SetPlayerInfo and the edit panel preview read the new index back from
        // PlayerPrefs.
        PlayerPrefs.SetInt("Country", index);
        SetPlayerInfo();
        nowcountry.gameObject.GetComponent<Image>().sprite = imgs[PlayerPrefs.GetInt("Country")];
        Loading.SetActive(true);
        Invoke("LoadingFunc", 1.5f);
        countryPanel.SetActive(false);
        editpanel.SetActive(true);
    }
    public void ChangeName()
    {
        // The flag is set before the keyboard opens so that Update accepts only this keyboard's
        // result.
        isKeyboardopen = true;
        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
    }
}
