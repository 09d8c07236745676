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
}
