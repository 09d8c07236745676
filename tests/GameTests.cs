using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter _output = new StringWriter();

    public GameTests()
    {
        File.Delete(PlayerPrefs.FileName);
        StaticVariables.Reset();
        StaticVariables.LevelNumber = 1;
        StaticVariables.EnvirCounter = 0;
        Time.timeScale = 1;
        Console.SetOut(_output);
        Program.Register();
    }

    /// <summary>Loads a scene as the start does, runs the commands and gives all that was printed.</summary>
    string Play(int scene, params string[] commands)
    {
        SceneManager.LoadScene(scene);
        foreach (var command in commands.Prepend("wait 0")) Program.Command(command);
        return _output.ToString();
    }

    static int Ads(string output) => output.Split('\n').Count(l => l.Trim() == "(interstitial ad)");

    static int Unlocked => PlayerPrefs.GetInt(StaticVariables.LevelPref);

    static string Shown => string.Join("|", Engine.ScreenLines());

    [Fact]
    public void SplashLoadsTheMainMenuAfterOneSecondAndKeepsTheScreenAwake()
    {
        Assert.DoesNotContain("== MainMenu ==", Play(0, "wait 0.5"));
        Program.Command("wait 0.5");
        Assert.Contains("== MainMenu ==", _output.ToString());
        Assert.Equal(SleepTimeout.NeverSleep, UnityEngine.Screen.sleepTimeout);
    }

    [Fact]
    public void MainMenuRatesAndPlays()
    {
        var output = Play(1, "RateUs", "Play").Replace("\r", "");
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.birdhunting", output);
        Assert.Contains("Loading...\n== EnvirSelection ==", output);
    }

    [Fact]
    public void EnvironmentSelectionCyclesThroughFourPictures()
    {
        Assert.Equal(1, Ads(Play(2)));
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
        Assert.Equal("[1]|[2]|[3]|Selected Level : 3|[Play]", Shown);
        Assert.Contains("== GamePlay ==", Play(3, "Play"));
        Assert.Equal(3, StaticVariables.LevelNumber);
    }

    [Fact]
    public void FirstRunUnlocksOnlyLevelOneAndALockedButtonDoesNothing()
    {
        Play(3, "5");
        Assert.Equal("[1]|Selected Level : 1|[Play]", Shown);
        Assert.Equal(1, Unlocked);
        Assert.Equal(1, StaticVariables.LevelNumber);
    }
}
