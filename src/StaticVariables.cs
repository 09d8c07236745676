/*
 * Holds state shared between scenes in static fields, which persist across scene loads. LevelPref
 * is the PlayerPrefs key for the highest unlocked level.
 */
using UnityEngine;

public class StaticVariables
{
    public const string RateUs = "https://play.google.com/store/apps/details?id=com.example.fruitdarts";


    public static bool GameLoad = false;
    public static bool isGameEnded = false;
    public static bool isBannerLoaded = false;

    public static int Bullets = 0;

    public static int Target = 0;

    public static int LevelNumber = 1;

    public static int EnvirCounter = 0;
    public static string LevelPref = "LevelPref";

    /// <summary>
    /// Clears only the counters for the current round; LevelNumber and EnvirCounter keep the menu's
    /// choices.
    /// </summary>
    public static void Reset()
    {
        Bullets = 0;
        Target = 0;
    }
}
