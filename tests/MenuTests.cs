/*
 * Checks the menus: stepping through and unlocking characters, level selection, the enemy count
 * per level and the typed intro. Results are read from PlayerPrefs keys, the active scene's build
 * index and which objects are active. The rewarded video is played out through HZIncentivizedAd's
 * hooks, LoadForTest and then FinishForTest with a result string.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// One frame lets the menu show the given index before the test looks; character 0 is
    /// selectable without a saved key.
    /// </summary>
    static CharacterManager Characters(int index)
    {
        CharacterManager menu = Make<CharacterManager>("Canvas");
        menu.index = index;
        menu.players = new[] { new GameObject("Player0"), new GameObject("Player1"), new GameObject("Player2") };
        menu.arrowsbtn = new[] { new GameObject("Back"), new GameObject("Next") };
        menu.selecbtn = new GameObject("Select");
        menu.unlockbtn = new GameObject("Unlock");
        Run(0.25f);
        return menu;
    }

    /// <summary>
    /// Only the current character is active, and Unlock always shows the opposite of Select.
    /// </summary>
    static void AssertShows(CharacterManager menu, bool back, bool next, bool select)
    {
        for (int i = 0; i < 3; i++)
            Assert.Equal(i == menu.index, menu.players[i].activeSelf);
        Assert.Equal(back, menu.arrowsbtn[0].activeSelf);
        Assert.Equal(next, menu.arrowsbtn[1].activeSelf);
        Assert.Equal(select, menu.selecbtn.activeSelf);
        Assert.Equal(!select, menu.unlockbtn.activeSelf);
    }

    /// <summary>
    /// With no ad loaded, unlocking does nothing even if a complete result follows.
    /// </summary>
    static void WatchVideo(CharacterManager menu, bool loaded, string result)
    {
        if (loaded)
            HZIncentivizedAd.LoadForTest();
        menu.unlockbutton();
        HZIncentivizedAd.FinishForTest(result);
    }

    [Fact]
    public void CharacterSelectionStepsUnlocksWithAVideoAndSelects()
    {
        CharacterManager menu = Characters(0);
        AssertShows(menu, false, true, true);
        menu.next();
        Assert.Equal(1, menu.index);
        AssertShows(menu, true, true, false);

        // Without a loaded ad P1 stays 0; with one, a complete result sets P1 to 1 and Select
        // replaces Unlock.
        WatchVideo(menu, false, "incentivized_result_complete");
        Assert.Equal(0, PlayerPrefs.GetInt("P1"));
        WatchVideo(menu, true, "incentivized_result_complete");
        Assert.Equal(1, PlayerPrefs.GetInt("P1"));
        AssertShows(menu, true, true, true);

        // Selecting saves index 1 under Player and loads scene 4; backtomm loads scene 2.
        menu.selectbutton();
        Assert.Equal(1, PlayerPrefs.GetInt("Player"));
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        menu.backtomm();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData(1, true, true, true, true)]
    [InlineData(2, false, true, false, false)]
    [InlineData(2, true, true, false, true)]
    public void CharacterSelectionShowsArrowsAndSelectOrUnlockForEachCharacter(int index, bool unlocked, bool back, bool next, bool select)
    {
        // Character 1 shows both arrows; character 2, the last, has no Next, and Select shows only
        // when unlocked.
        PlayerPrefs.SetInt("P" + index, unlocked ? 1 : 0);
        AssertShows(Characters(index), back, next, select);
    }

    [Fact]
    public void CharacterSelectionStaysWithinItsEndsAndAnUnfinishedVideoUnlocksNothing()
    {
        CharacterManager menu = Characters(2);
        // Next at the last index stays at 2, and three Backs stop at 0; an incomplete video leaves
        // P2 at 0.
        menu.next();
        Assert.Equal(2, menu.index);
        WatchVideo(menu, true, "incentivized_result_incomplete");
        Assert.Equal(0, PlayerPrefs.GetInt("P2"));
        AssertShows(menu, true, false, false);
        menu.back();
        menu.back();
        menu.back();
        Assert.Equal(0, menu.index);
        AssertShows(menu, false, true, true);
    }

    /// <summary>
    /// Audio is paused and time stopped first, so the test sees the level menu undo both in its
    /// first frame.
    /// </summary>
    static LevelSelectionManager Levels()
    {
        Make<AudioSource>("Click", "ButtonClick");
        LevelSelectionManager levels = Make<LevelSelectionManager>("Levels");
        levels.LevelLocked = new[] { new GameObject("Lock0"), new GameObject("Lock1"), new GameObject("Lock2") };
        AudioListener.pause = true;
        Time.timeScale = 0f;
        Run(0.25f);
        return levels;
    }

    [Fact]
    public void LevelSelectionUnlocksSavedLevelsAndLoadsTheChosenOne()
    {
        // Locks of 1 hides the first two locks, one more than the saved count; with none saved
        // only the first is hidden.
        PlayerPrefs.SetInt("Locks", 1);
        LevelSelectionManager levels = Levels();
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(levels.LevelLocked[0].activeSelf || levels.LevelLocked[1].activeSelf);
        Assert.True(levels.LevelLocked[2].activeSelf);

        // LoadLevel plays the ButtonClick sound, keeps 5 in the static levelnumber and loads scene
        // 3; Back loads scene 1.
        levels.LoadLevel(5);
        Assert.True(GameObject.Find("Click").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(5, LevelSelectionManager.levelnumber);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        levels.Back();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelSelectionWithNoSavedLocksUnlocksTheFirstLevelOnly()
    {
        LevelSelectionManager levels = Levels();
        Assert.False(levels.LevelLocked[0].activeSelf);
        Assert.True(levels.LevelLocked[1].activeSelf && levels.LevelLocked[2].activeSelf);
    }

    [Theory]
    [InlineData(6, 1)]
    [InlineData(7, 2)]
    public void LevelHasOneEnemyUpToLevel6AndTwoAfter(int level, int enemies)
    {
        // The static level is set before the manager exists, and the count is read after its first
        // frame.
        LevelSelectionManager.levelnumber = level;
        Make<levelManagers>("LevelManager");
        Run(0.25f);
        Assert.Equal(enemies, levelManagers.totalenemeis);
    }

    [Fact]
    public void IntroTypesItsMessageThenStopsTimeUntilOk()
    {
        PlayingText intro = Make<PlayingText>("Intro");
        AudioSource click = intro.gameObject.AddComponent<AudioSource>();
        intro.message = new[] { "Go!" };
        intro.myText = Make<Text>("Text");
        intro.LoadingBar = Hidden("LoadingBar");
        intro.OkButton = Hidden("OkButton");
        // Three eighth-second frames show the first letter with a click; two more complete the
        // message, stop time and show OK.
        for (int frame = 0; frame < 3; frame++)
            Engine.Frame(0.125f);
        Assert.Equal("G", intro.myText.text);
        Assert.True(click.isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(intro.OkButton.activeSelf);
        Engine.Frame(0.125f);
        Engine.Frame(0.125f);
        Assert.Equal("Go!", intro.myText.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(intro.OkButton.activeSelf);

        // OK restores time, shows the loading bar and hides the intro; its back button loads scene
        // 3.
        intro.okClick();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(intro.LoadingBar.activeSelf);
        Assert.False(intro.gameObject.activeSelf);
        intro.backbtnpress();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
