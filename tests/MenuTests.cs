/*
 * Walks a fresh player through the opening cut scene and the loading tips, then drives the main
 * menu. It covers panel navigation and Back, the profile's name and flag, level select with saved
 * locks for both chapters, unknown buttons, and the chained help animations. Each test checks the
 * active scene, panel visibility, PlayerPrefs and the printed ad and open lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartUpPlaysTheCutSceneOnceThenShowsTipsAndOpensTheMenu()
    {
        // With no "once" flag saved, the launch goes to the cut scene.
        Run("wait 0.1");
        Assert.Equal("CutScene", Scene);
        Run("call CutScene.btnUserName", "type Alice");

        // Relaunching on the same prefs file, now marked as seen, skips the cut scene and goes to
        // loading. The tip text advances every two seconds (Tip 1 at 0.1 s, Tip 2 at 2.1 s, Tip 4
        // at 6.1 s), and the menu follows a second later.
        Program.Start(prefs);
        Run("wait 0.1");
        var loading = Script<loading>();
        Assert.Equal("Tip 1", loading.txtLoad.text);
        Assert.Contains("ad ShowBanner", Output);
        Run("wait 2");
        Assert.Equal("Tip 2", loading.txtLoad.text);
        Run("wait 4");
        Assert.Equal("Tip 4", loading.txtLoad.text);
        Assert.Equal("Loading", Scene);
        Run("wait 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void CutScenePicksACountryPlaysTheVoiceOverAndSavesTheName()
    {
        // The country panel is up by 3.1 s.
        Run("wait 3.1");
        var cutScene = Script<CutScene>();
        Assert.True(cutScene.countryPanel.activeSelf);
        // Picking country 2 saves it and dresses the flag at once, but the animator restarts only
        // two seconds later: still off at 1.9 s and on at 2.0 s.
        Run("call CutScene.SelctCounty 2", "wait 1.9");
        Assert.Equal(2, PlayerPrefs.GetInt("Country"));
        Assert.Equal("Flag2", cutScene.plane.GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.False(cutScene.GetComponent<Animator>().enabled);
        Run("wait 0.1");
        Assert.True(cutScene.GetComponent<Animator>().enabled);

        // During the voice-over the story images advance one at a time: only the first at 5 s,
        // only the fourth at 23 s, none at 27 s.
        Run("call CutScene.VoiceStart", "wait 5");
        Assert.True(cutScene.GetComponent<AudioSource>().enabled);
        Assert.Equal(new[] { true, false, false, false }, cutScene.imgs.Select(i => i.activeSelf));
        Run("wait 18");
        Assert.Equal(new[] { false, false, false, true }, cutScene.imgs.Select(i => i.activeSelf));
        Run("wait 4");
        Assert.DoesNotContain(cutScene.imgs, i => i.activeSelf);

        Run("call CutScene.TouchToContinue");
        Assert.True(cutScene.touchtocontinue.activeSelf);
        // Entering the name saves it, sets "once" so later launches skip this scene, and moves on
        // to loading.
        Run("call CutScene.btnUserName", "type Alice");
        Assert.Equal("Alice", PlayerPrefs.GetString("P_Name"));
        Assert.Equal(1, PlayerPrefs.GetInt("once"));
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void MenuButtonsOpenTheirPanelsAndBackWalksThemBack()
    {
        Open(1);
        var menu = Script<MainManager>();
        // Play shows the chapter panel under a loading overlay that is gone by 1.2 s.
        Run("call MainManager.ButtonsFunction Play");
        Assert.True(menu.ChapterPanel.activeSelf);
        Assert.True(menu.Loading.activeSelf);
        Assert.Contains("ad LoadShowInterstitial", Output);
        Run("wait 1.2");
        Assert.False(menu.Loading.activeSelf);
        Run("call MainManager.ButtonsFunction Chapter2");
        Assert.True(menu.LevelPanel_2.activeInHierarchy);
        // Escape steps back one panel at a time: chapter two's levels to chapters, coming-soon to
        // chapters, then chapters to the main panel.
        Run("key Escape", "call MainManager.ButtonsFunction Chapter3");
        Assert.True(menu.comingSoon.activeSelf);
        Run("key Escape", "key Escape");
        Assert.True(menu.MainPanel.activeSelf);

        foreach (var (button, panel) in new[] { ("Setting", menu.Settings), ("Help", menu.Help), ("Exit", menu.Exit) })
        {
            Run("call MainManager.ButtonsFunction " + button);
            Assert.True(panel.activeSelf);
            Assert.False(menu.MainPanel.activeSelf);
            Run("key Escape");
            Assert.False(panel.activeSelf);
            Assert.True(menu.MainPanel.activeSelf);
        }
        // The pelva ad line is printed somewhere along this Settings, Help and Exit walk.
        Assert.Contains("ad ShowPelvaFenUnityADS", Output);
        // Escape on the bare main panel opens the exit prompt.
        Run("key Escape");
        Assert.True(menu.Exit.activeSelf);
        Run("call MainManager.ButtonsFunction Rate", "call MainManager.ButtonsFunction Yes");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.survivalgame", Output);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ProfileShowsAndSavesTheNameAndFlag()
    {
        // Saved before the menu loads, so the profile reads them at start-up.
        PlayerPrefs.SetInt("Country", 3);
        PlayerPrefs.SetString("P_Name", "Bob");
        Open(1);
        var menu = Script<MainManager>();
        Assert.Equal("Bob", menu.Player_Name.text);
        Assert.Equal("Flag3", menu.countryImg.GetComponent<Image>().sprite.name);
        Run("call MainManager.ButtonsFunction Edit");
        Assert.Equal("Flag3", menu.nowcountry.GetComponent<Image>().sprite.name);
        // Selecting country 1 updates the saved value and both flag images while the edit panel
        // stays open. The overlay is still up 1.4 s later and gone after another 0.1 s.
        Run("call MainManager.ButtonsFunction Country", "wait 1.2", "call MainManager.SelctCounty 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Country"));
        Assert.Equal("Flag1", menu.countryImg.GetComponent<Image>().sprite.name);
        Assert.Equal("Flag1", menu.nowcountry.GetComponent<Image>().sprite.name);
        Assert.True(menu.editpanel.activeSelf);
        Run("wait 1.4");
        Assert.True(menu.Loading.activeSelf);
        Run("wait 0.1");
        Assert.False(menu.Loading.activeSelf);

        Run("call MainManager.ButtonsFunction Name");
        Assert.Equal("Bob", menu.prev_name.text);
        // The new name is saved at once, but the main panel's label changes only after the second
        // Escape returns to it.
        Run("call MainManager.ChangeName", "type Carol", "key Escape");
        Assert.Equal("Carol", PlayerPrefs.GetString("P_Name"));
        Assert.True(menu.editpanel.activeSelf);
        Assert.Equal("Bob", menu.Player_Name.text);
        Run("key Escape");
        Assert.Equal("Carol", menu.Player_Name.text);
    }

    [Fact]
    public void LevelSelectOpensSavedLevelsAndLoadsTheChosenOne()
    {
        // Level1 = 3 unlocks the first three chapter-one buttons and keeps the fourth locked;
        // LoadLevel 1 opens the scene named Level3.
        PlayerPrefs.SetInt("Level1", 3);
        Open(1);
        Run("call MainManager.ButtonsFunction Play", "call MainManager.ButtonsFunction Chapter1", "wait 0.1");
        var levels = Script<Levels>();
        Assert.Equal(new[] { false, false, false, true }, levels.lvlLocks.Take(4).Select(l => l.activeSelf));
        Run("call Levels.LoadLevel 1");
        Assert.Equal("Level3", Scene);
        Assert.Contains("ad HideRectangle\nad HideBanner\nad LoadShowInterstitial", Output);
    }

    [Fact]
    public void ChapterTwoOpensItsOwnLocksAndALevelOutsideTheListLoadsNothing()
    {
        // Level2 = 12 unlocks chapter two's first three buttons; chapter one's second stays locked
        // since Level1 is unset.
        PlayerPrefs.SetInt("Level2", 12);
        Open(1);
        Run("call MainManager.ButtonsFunction Play", "call MainManager.ButtonsFunction Chapter2", "wait 0.1");
        var levels = Script<Levels>();
        Assert.Equal(new[] { false, false, false, true }, levels.lvlLocks2.Take(4).Select(l => l.activeSelf));
        Assert.True(levels.lvlLocks[1].activeSelf);
        // Index 10 falls outside the chapter's list: the overlay shows but the scene stays the
        // menu.
        Run("call Levels.LoadLevel 10");
        Assert.Equal("Menu", Scene);
        Assert.True(levels.Loading.activeSelf);
        Run("call Levels.LoadLevel 0");
        Assert.Equal("Chap2Intro", Scene);
    }

    [Fact]
    public void AnUnknownButtonOnlyShowsTheOverlayAndBackClosesOnlyTheFirstOpenPanel()
    {
        Open(1);
        var menu = Script<MainManager>();
        // An unrecognised button name raises the overlay and leaves the main panel up.
        Run("call MainManager.ButtonsFunction Nothing");
        Assert.True(menu.Loading.activeSelf);
        Assert.True(menu.MainPanel.activeSelf);
        // With Settings and Help both open, one Escape closes only Settings and restores the main
        // panel, leaving Help open.
        Run("call MainManager.ButtonsFunction Setting", "call MainManager.ButtonsFunction Help", "key Escape");
        Assert.False(menu.Settings.activeSelf);
        Assert.True(menu.Help.activeSelf);
        Assert.True(menu.MainPanel.activeSelf);
    }

    [Fact]
    public void HelpImagesStartOneAfterAnother()
    {
        Open(1);
        Run("call MainManager.ButtonsFunction Help");
        // Passing true includes inactive objects, so help images not yet shown are found too.
        var help = Object.FindObjectsOfType(typeof(helpAnim), true).Cast<helpAnim>().ToArray();
        // The call through Run turns off the first image's animator and starts the second's;
        // calling the second directly shows its next image.
        Run("call helpAnim.NextTrue");
        Assert.False(help[0].GetComponent<Animator>().enabled);
        Assert.True(help[1].GetComponent<Animator>().enabled);
        Assert.False(help[1].nextImg.activeSelf);
        help[1].NextTrue();
        Assert.False(help[1].GetComponent<Animator>().enabled);
        Assert.True(help[1].nextImg.activeSelf);
    }
}
