/*
 * Drives built levels through the console engine and checks gameplay start, kills and the win
 * timing, pause and resume, Next and Replay, objectives, the helicopter point, drone fire, the
 * flag, delayed sounds, story typing, water waves and intro chaining. Each test opens a level by
 * build index, as a returning player would. It then sends key, call, move and wait commands, and
 * asserts on GameObject state, PlayerPrefs, the active scene and the printed sound and ad lines.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Counts occurrences of the literal line, which is escaped so that characters such as dots or
    /// brackets match as themselves; used to prove an ad line was printed once.
    /// </summary>
    static int Count(string text, string line) => Regex.Matches(text, Regex.Escape(line)).Count;

    [Fact]
    public void GameplayStartTurnsOnThePlayerAndHud()
    {
        Open(2);
        var buttons = Script<PLayerButtons>();
        // Pressing X starts gameplay; the one-second wait lets the start settle before the HUD
        // objects are checked.
        Run("key X", "wait 1");
        Assert.All(new[] { buttons.Gameplay, buttons.Pause, buttons.map, buttons.enemyObj, buttons.PlayerPoint, buttons.LookPad, buttons.Player_Third[0] },
            o => Assert.True(o.activeSelf));
        Assert.All(new[] { buttons.Cam, buttons.Instruction, buttons.Toggle_Button1st, buttons.Player_First[0] }, o => Assert.False(o.activeSelf));
        Assert.Contains("sound start", Output);
        // LetsGo brings the instruction panel back, and ChangePerson swaps the third-person player
        // object for the first-person one.
        Run("call PLayerButtons.LetsGo", "call PLayerButtons.ChangePerson");
        Assert.True(buttons.Instruction.activeSelf);
        Assert.False(buttons.Player_Third[0].activeSelf);
        Assert.True(buttons.Player_First[0].activeSelf);
    }

    [Fact]
    public void EnemiesStayHiddenAtGameplayStartInChap2Intro()
    {
        // Index 11 opens the chapter-two intro level; there the enemy object stays off even after
        // gameplay starts.
        Open(11);
        Run("key X");
        Assert.True(Script<PLayerButtons>().Gameplay.activeSelf);
        Assert.False(Script<PLayerButtons>().enemyObj.activeSelf);
    }

    [Fact]
    public void KillsDrainTheBarShowTheNextEnemyAndTheLastOneWins()
    {
        Open(2);
        var counter = Script<EnemyCounter>();
        Run("key X", "call EnemyCounter.GenerateNext", "wait 1");
        // Three kills empty the bar, so one kill takes a third: 100 - 33.333 = 66.667, compared to
        // three decimals.
        Assert.Equal(100 - 100f / 3, counter.ProgressBar.value, 3);
        Assert.Equal("1", counter.txtKilled.text);
        Assert.True(counter.Enemies[1].activeSelf);
        Assert.False(counter.Enemies[2].activeSelf);
        Assert.Contains("sound sounds0", Output);
        // The second and third kills finish the level; the two-second wait covers the delay before
        // the win panel.
        Run("call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "wait 2");
        Assert.Equal("3", counter.txtKilled.text);
        Assert.True(Script<GameManager>().WinPanel.activeSelf);
    }

    [Fact]
    public void TheLastKillInChapterTwoShowsTheObjectiveAndHandsBackToGameplay()
    {
        Open(12);
        var counter = Script<EnemyCounter>();
        // After the last chapter-two kill, LetsGo and a 2.5 s wait, the objective text and its
        // first object are up. Three seconds later the instruction closes without a win, because
        // winning here needs the objective.
        Run("key X", "call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "call PLayerButtons.LetsGo", "wait 2.5");
        Assert.Equal(counter.stringInstruct, counter.txtInstruct.text);
        Assert.True(counter.obj[0].activeSelf);
        Run("wait 3");
        Assert.False(counter.Instruction.activeSelf);
        Assert.False(Script<GameManager>().WinPanel.activeSelf);
    }

    [Fact]
    public void LevelFlowPausesResumesWinsAndGoesToTheNextLevel()
    {
        Open(2);
        var game = Script<GameManager>();
        Run("key X", "key Escape");
        Assert.True(game.PausePanel.activeSelf);
        Assert.False(game.map.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Run("call GameManager.Resume");
        Assert.True(game.map.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // The win panel appears two seconds after the last kill: it is still off at 1.9 s and on
        // at 2.0 s.
        Run("call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "wait 1.9");
        Assert.False(game.WinPanel.activeSelf);
        Run("wait 0.1");
        Assert.True(game.WinPanel.activeSelf);
        Assert.False(game.Countandhealth.activeSelf);
        Assert.Contains("ad ShowUnityPelvaFenADS", Output);
        Assert.Contains("sound bgclip", Output);
        Assert.Equal(0, Time.timeScale);

        // Next from build index 2 stores 2 under Level1 and returns to the menu, with chapter
        // one's level panel open and the second level's lock off.
        Run("call GameManager.Next", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
        var menu = Script<MainManager>();
        Assert.True(menu.LevelPanel_1.activeInHierarchy);
        Assert.False(Script<Levels>().lvlLocks[1].activeSelf);
    }

    [Fact]
    public void PauseHappensOnceReplayReloadsHomeOpensTheMenuAndChap2IntroCountsInChapterTwo()
    {
        Open(2);
        // The second Escape must not print the pause ad again.
        Run("key Escape", "key Escape");
        Assert.Equal(1, Count(Output, "ad ShowUnityPelvaFenADS"));
        Run("call GameManager.Replay", "wait 0.1");
        Assert.Equal("Level2", Scene);
        Assert.False(Script<GameManager>().PausePanel.activeSelf);
        Run("call GameManager.Home");
        Assert.Equal("Menu", Scene);

        // Next from the chapter-two intro counts toward chapter two: Level2 becomes 11 and Level1
        // stays 0.
        Open(11);
        Run("call GameManager.Next", "wait 0.1");
        Assert.Equal(11, PlayerPrefs.GetInt("Level2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
        Assert.True(Script<MainManager>().LevelPanel_2.activeInHierarchy);
    }

    [Fact]
    public void ThePickedObjectiveWinsAndLeavesTheMinimap()
    {
        Open(12);
        Run("key X", "call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "call EnemyCounter.GenerateNext", "wait 2.5");
        var pickup = Script<Objectivess>();
        // Standing at x = 7 hides the pick button and x = 8.5 shows it, so the reach limit lies
        // between the two.
        Run("move Player 7 0 0");
        Assert.False(pickup.btnPick.activeSelf);
        Run("move Player 8.5 0 0");
        Assert.True(pickup.btnPick.activeSelf);
        Run("call Objectivess.PickUpButton", "wait 2");
        // A destroyed Unity object compares false, so this proves the pickup was destroyed; its
        // minimap entry is removed too.
        Assert.False(pickup.gameObject);
        Assert.Contains("minimap item removed obj[0]", Output);
        Assert.True(Script<GameManager>().WinPanel.activeSelf);
    }

    [Fact]
    public void EveryObjectiveReportedBlowsTheGateOpen()
    {
        Open(2);
        var level = Script<LevelObjs>();
        // The first report leaves the gate standing; the second completes the set, swaps the gate
        // for the explosion and shows the enemies.
        Run("call LevelObjs.UpdateObjs");
        Assert.True(level.Gate.activeSelf);
        Run("call LevelObjs.UpdateObjs");
        Assert.True(level.Explosion.activeSelf);
        Assert.False(level.Gate.activeSelf);
        Assert.True(level.EnemyObj.activeSelf);
    }

    [Fact]
    public void ReachingThePointCallsTheHelicopter()
    {
        Open(2);
        var destination = Script<Destination>();
        // At z = 16 nothing happens; z = 18 is inside the point, which hides the player and the
        // point and starts the helicopter animation.
        Run("key X", "move Player 0 0 16");
        Assert.False(destination.Cam.activeSelf);
        Run("move Player 0 0 18");
        Assert.False(destination.Player.activeSelf);
        Assert.False(destination.point.activeSelf);
        Assert.True(destination.heli.GetComponent<Animator>().enabled);
        // The camera's forward vector is (0, 1, 2) normalised: 1/√5 ≈ 0.447 up and 2/√5 ≈ 0.894
        // ahead.
        var facing = destination.Cam.transform.forward;
        Assert.Equal(0.894f, facing.z, 3);
        Assert.Equal(0.447f, facing.y, 3);
    }

    [Fact]
    public void TheDroneFiresEveryEightSecondsUntilTheLevelIsLost()
    {
        Open(2);
        var drone = Script<Drones>();
        // The first shot lands between 2.9 s and 3.1 s and takes 2 health. At 8 s a shot, 50 shots
        // empty 100 health: the last one comes at about 3 + 49 × 8 = 395 s, inside the 407 s
        // waited.
        Run("key X", "wait 2.9");
        Assert.False(drone.muzzle.activeSelf);
        Run("wait 0.2");
        Assert.True(drone.muzzle.activeSelf);
        Assert.True(drone.fireAudio.GetComponent<AudioSource>().enabled);
        Assert.Equal(98, Script<GameManager>().HealthSlider.value);
        Run("wait 4");
        Assert.False(drone.muzzle.activeSelf);
        Run("wait 400");
        Assert.Equal("0%", Script<GameManager>().HealthPercent.text);
        Assert.True(Script<GameManager>().LoosePanel.activeSelf);
    }

    [Fact]
    public void TheRaisedFlagWearsTheSavedCountryAndWins()
    {
        PlayerPrefs.SetInt("Country", 1);
        Open(2);
        var flag = Script<flagscript>();
        Assert.Equal("Flag1", flag.flag.GetComponent<SkinnedMeshRenderer>().material.name);
        Run("call flagscript.ChangeFlag");
        Assert.True(flag.cam.activeSelf);
        Assert.True(flag.flag.activeSelf);
        Assert.False(flag.flag_old.activeSelf);
        Assert.False(flag.btn.activeSelf);
        Run("wait 5");
        Assert.True(Script<GameManager>().WinPanel.activeSelf);
    }

    [Fact]
    public void SoundsPlayASecondLateAndKillSoundsGoRound()
    {
        Open(2);
        // The win sound is queued and printed only after a full second: absent at 0.9 s, present
        // at 1.0 s.
        Run("call GameSounds.PlaySound W", "wait 0.9");
        Assert.DoesNotContain("sound win", Output);
        Run("wait 0.1");
        Assert.Contains("sound win", Output);
        // The start, reload and ok sounds are printed in the order they were asked for.
        Run("call GameSounds.PlaySound S", "call GameSounds.PlaySound R", "call GameSounds.PlaySound Ok");
        for (var i = 0; i < 10; i++)
        {
            Run("call GameSounds.PlaySound E");
        }
        Run("wait 1");
        Assert.Contains("sound start\nsound reload\nsound ok\n", Output);
        // Ten kill sounds run sounds0 through sounds8, then wrap back to sounds0, so the kill
        // clips cycle through nine entries.
        var kills = Regex.Matches(Output, @"sound (sounds\d)").Select(m => m.Groups[1].Value);
        Assert.Equal(Enumerable.Range(0, 9).Select(i => "sounds" + i).Append("sounds0"), kills);
    }

    [Fact]
    public void TheStoryIsTypedThenTheToggleButtonShows()
    {
        Open(2);
        var story = Script<TypeIt>();
        // StartsWith takes the expected prefix first, so this asserts that the shown text is a
        // prefix of the full story while typing is still under way.
        Assert.StartsWith(story.txtStory.text, story.text);
        Assert.NotEqual(story.text, story.txtStory.text);
        Assert.False(story.btnToggle.activeSelf);
        Run("wait 3");
        Assert.Equal(story.text, story.txtStory.text);
        Assert.True(story.btnToggle.activeSelf);
    }

    [Fact]
    public void TheWaterWavesMoveWithTimeWrappedIntoOne()
    {
        Open(2);
        Run("wait 20");
        // The material's wave offset is read directly to compare against the expected wrapped
        // positions.
        var offset = Script<UnityStandardAssets.Water.WaterBasic>().GetComponent<Renderer>().sharedMaterial.GetVector("_WaveOffset");
        // t is the base phase. After about 20 s, t ≈ 0.1, so 19t ≈ 1.9 wraps to 0.9, and 2 - 16t ≈
        // 0.4. Each component is brought into the 0 to 1 range by adding or removing a whole
        // number.
        var t = Time.time / 20 * 0.1f;
        Assert.Equal(19 * t - 1, offset.x, 3);
        Assert.Equal(9 * t, offset.y, 3);
        Assert.Equal(2 - 16 * t, offset.z, 3);
        Assert.Equal(1 - 7 * t, offset.w, 3);
    }

    [Fact]
    public void TheIntroChainStartsAndDetachesTheNextObjectOrShowsIt()
    {
        Open(2);
        var intro = Script<animScript2>();
        var next = intro.nextObj;
        // Next stays active in the hierarchy after the intro object is switched off, which holds
        // only once it no longer sits beneath the intro.
        Run("call animScript2.AnimEnded");
        Assert.False(intro.gameObject.activeSelf);
        Assert.True(next.activeInHierarchy);
        Assert.True(next.GetComponent<Animator>().enabled);

        // When the next object is already inactive, a second AnimEnded only switches it back on.
        next.SetActive(false);
        intro.gameObject.SetActive(true);
        intro.AnimEnded();
        Assert.True(next.activeSelf);
    }
}
