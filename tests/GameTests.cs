/*
 * Xunit tests drive the game the way the host does: each test loads a scene by build index, feeds
 * commands through Program.Command and checks the printed output or the current screen. The
 * constructor wipes saved progress and resets the shared statics, so every test starts as a first
 * run on level 1 and environment 0. Parallel runs are switched off because the engine's object
 * list, Console output, Time.timeScale and the prefs file are all static or shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// This collects everything printed since the constructor, across every Play call, so counts
    /// such as Ads cover the whole test.
    /// </summary>
    readonly StringWriter _output = new StringWriter();

    public GameTests()
    {
        // With the file gone, every key is absent and GetInt gives 0.
        File.Delete(PlayerPrefs.FileName);
        StaticVariables.Reset();
        StaticVariables.LevelNumber = 1;
        StaticVariables.EnvirCounter = 0;
        // A failed or completed level leaves timeScale at 0, so it is set back here.
        Time.timeScale = 1;
        Console.SetOut(_output);
        Program.Register();
    }

    /// <summary>Loads a scene as the start does, runs the commands and gives all that was printed.</summary>
    string Play(int scene, params string[] commands)
    {
        SceneManager.LoadScene(scene);
        // The prepended "wait 0" carries out the load. A second Play in the same test replaces the
        // previous scene.
        foreach (var command in commands.Prepend("wait 0")) Program.Command(command);
        return _output.ToString();
    }

    /// <summary>
    /// Trim removes the "\r" of Windows line ends.
    /// </summary>
    static int Ads(string output) => output.Split('\n').Count(l => l.Trim() == "(interstitial ad)");

    static int Unlocked => PlayerPrefs.GetInt(StaticVariables.LevelPref);

    static string Shown => string.Join("|", Engine.ScreenLines());

    [Fact]
    public void SplashLoadsTheMainMenuAfterOneSecondAndKeepsTheScreenAwake()
    {
        // Half a second is too early; a second half second brings the total past one second.
        Assert.DoesNotContain("== MainMenu ==", Play(0, "wait 0.5"));
        Program.Command("wait 0.5");
        Assert.Contains("== MainMenu ==", _output.ToString());
        Assert.Equal(SleepTimeout.NeverSleep, UnityEngine.Screen.sleepTimeout);
    }

    [Fact]
    public void MainMenuRatesAndPlays()
    {
        // Removing "\r" lets the "\n" check below work on Windows line ends.
        var output = Play(1, "RateUs", "Play").Replace("\r", "");
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.birdhunting", output);
        Assert.Contains("Loading...\n== EnvirSelection ==", output);
    }

    [Fact]
    public void EnvironmentSelectionCyclesThroughFourPictures()
    {
        Assert.Equal(1, Ads(Play(2)));
        // Next cycles 1, 2, 3 and back to 0, and the picture shown is Environment counter+1.
        foreach (var expected in new[] { 1, 2, 3, 0 })
        {
            Program.Command("Next");
            Assert.Equal(expected, StaticVariables.EnvirCounter);
            Assert.StartsWith("Environment " + (expected + 1), Shown);
        }
        Assert.Contains("== LevelSelection ==", Play(2, "Play"));
    }

    [Fact]
    public void LevelSelectionUnlocksStoredLevelsAndSelectsOne()
    {
        PlayerPrefs.SetInt(StaticVariables.LevelPref, 3);
        Play(3, "3");
        // The stored count of 3 makes levels 1–3 tappable; the locked ones don't appear in the
        // screen lines.
        Assert.Equal("[1]|[2]|[3]|Selected Level : 3|[Play]", Shown);
        Assert.Contains("== GamePlay ==", Play(3, "Play"));
        Assert.Equal(3, StaticVariables.LevelNumber);
    }

    [Fact]
    public void FirstRunUnlocksOnlyLevelOneAndALockedButtonDoesNothing()
    {
        // Level 5 is locked, so Tap finds no button and the selection stays at 1; the scene still
        // stores the unlocked count of 1.
        Play(3, "5");
        Assert.Equal("[1]|Selected Level : 1|[Play]", Shown);
        Assert.Equal(1, Unlocked);
        Assert.Equal(1, StaticVariables.LevelNumber);
    }

    [Fact]
    public void GameSetUpShowsTheObjectiveForTheChosenLevelAndEnvironment()
    {
        StaticVariables.LevelNumber = 3;
        StaticVariables.EnvirCounter = 2;
        Assert.Equal(1, Ads(Play(4)));
        // Level 3 gives 3 bullets and a 07:30 clock, while level 1 gives 02:30 (see the Restart
        // check below).
        Assert.Equal("Bullets : 3|Target : 0|07:30|Environment 3|" +
                     "Hunt 3 Birds.You have 3 Bullets so take aim and then press shoot button|[Ok]", Shown);
        var health = GameObject.Find("Player").GetComponent<PlayerHealth>();
        Assert.Equal((100, 10), (health.health, health.damage));
    }

    [Fact]
    public void LevelOneObjectiveIsSingular()
    {
        Play(4);
        Assert.Contains("Hunt 1 Bird.You have 1 Bullet so take aim and then press shoot button", Shown);
    }

    [Fact]
    public void OverlaysHideTheControlsAndStopTheClock()
    {
        Play(4, "wait 5", "Ok");
        // The five seconds before Ok don't count, because the objective overlay keeps the clock
        // from running.
        Assert.EndsWith("02:29|Environment 1|[Pause]|[Shoot]", Shown);
        // Output accumulates across Play calls: two GamePlay loads give two ads, so the pause
        // gives the third.
        Assert.Equal(3, Ads(Play(4, "Ok", "Pause", "wait 5")));
        Assert.EndsWith("02:29|Environment 1|[Resume]|[Home]|[Restart]", Shown);
        Program.Command("Resume");
        Assert.EndsWith("[Shoot]", Shown);
        Program.Command("Pause");
        Program.Command("Restart");
        // Restart reloads level 1 with a full clock and shows the objective again.
        Assert.StartsWith("Bullets : 1|Target : 0|02:30", Shown);
        Assert.EndsWith("[Ok]", Shown);
        Assert.Contains("== MainMenu ==", Play(4, "Ok", "Pause", "Home"));
    }

    [Fact]
    public void ClockCountsDownAndFailsTheLevelWhenItRunsOut()
    {
        Play(4, "Ok", "wait 10");
        Assert.Contains("02:20", Shown);
        // One ad per load gives two, so the third comes from failing when the clock runs out.
        Assert.Equal(3, Ads(Play(4, "Ok", "wait 150", "wait 1")));
        Assert.EndsWith("00:00|Environment 1|Level Failed|[Home]|[Restart]", Shown);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HittingEveryBirdCompletesTheLevelAndUnlocksTheNext()
    {
        PlayerPrefs.SetInt(StaticVariables.LevelPref, 1);
        Play(4, "Ok", "Shoot hit");
        Assert.StartsWith("Bullets : 0|Target : 1", Shown);
        Program.Command("wait 0.5");
        Assert.EndsWith("Level Complete|[Home]", Shown);
        // Two ads in all: one from the load and one from completion.
        Assert.Equal(2, Ads(_output.ToString()));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Unlocked);
    }

    [Fact]
    public void UnlockCountRisesOnlyFromTheHighestUnlockedLevelAndStopsAtTwenty()
    {
        PlayerPrefs.SetInt(StaticVariables.LevelPref, 2);
        // Level 1 isn't the highest unlocked level (2), so completing it raises nothing.
        Play(4, "Ok", "Shoot hit", "wait 0.5");
        Assert.EndsWith("Level Complete|[Home]", Shown);
        Assert.Equal(2, Unlocked);
        PlayerPrefs.SetInt(StaticVariables.LevelPref, 20);
        StaticVariables.LevelNumber = 20;
        Play(4, Enumerable.Repeat("Shoot hit", 20).Prepend("Ok").Append("wait 0.5").ToArray());
        Assert.EndsWith("Level Complete|[Home]", Shown);
        Assert.Equal(20, Unlocked);
    }

    [Fact]
    public void AMissFailsTheLevelAndUnlocksNothing()
    {
        PlayerPrefs.SetInt(StaticVariables.LevelPref, 2);
        StaticVariables.LevelNumber = 2;
        // Level 2 with one hit and one miss fails, so the unlock count stays at 2.
        Play(4, "Ok", "Shoot hit", "Shoot miss", "wait 0.5");
        Assert.EndsWith("Level Failed|[Home]|[Restart]", Shown);
        Assert.Equal(2, Unlocked);
    }
}
