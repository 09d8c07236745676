// The start: does the host's part of Unity. It lays out each scene's objects as the editor would,
// loads the first scene and passes the player's taps from standard input to the buttons.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // Blank placeholders for the four environments' art.
    static readonly Sprite[] Environments = Enumerable.Range(1, 4).Select(n => new Sprite { name = "Environment " + n }).ToArray();

    public static void Main()
    {
        // Register must come first, because every scene load looks its scene up by index in the
        // BuildList that Register sets.
        Register();
        SceneManager.LoadScene(0);
        // "wait 0" runs no extra frames but carries out the pending load, so the first scene is
        // laid out, started and printed before any input is read.
        Command("wait 0");
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>"wait S" runs S seconds of frames; any other line taps the button of that name.</summary>
    public static void Command(string line)
    {
        // The split keeps at most two parts, so the argument keeps its spaces: "Shoot hit" taps
        // Shoot with "hit", and a bare name passes "".
        var words = line.Trim().Split(' ', 2);
        if (words[0] == "wait")
            Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
        else
            Engine.Tap(words[0], words.Length > 1 ? words[1] : "");
        // The screen is printed after every command, even when the tap matched no button.
        foreach (var shown in Engine.ScreenLines()) Console.WriteLine(shown);
    }

    public static void Register()
    {
        // The list order is the build index: 0 splash, 1 menu, 2 environments, 3 levels, 4
        // gameplay, which the SceneLoad(2), SceneLoad(3), LevelLoad(4) and HomeClickListener(1)
        // calls below rely on.
        SceneManager.BuildList = new (string, Action)[]
        {
            ("SplashScreen", () => new GameObject("SplashScreen").AddComponent<SplashScreen>()),
            ("MainMenu", MainMenuScene),
            ("EnvirSelection", EnvirSelectionScene),
            ("LevelSelection", LevelSelectionScene),
            ("GamePlay", GamePlayScene),
        };
    }

    static void MainMenuScene()
    {
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        // Screen lines follow creation order, so objects are made in the order they should be
        // listed.
        NewButton("Play", null, _ => menu.SceneLoad(2));
        NewButton("RateUs", null, _ => menu.OpenURL());
        menu.LoadingScreenGameObject = LoadingScreen();
    }

    static void EnvirSelectionScene()
    {
        var envir = new GameObject("EnvirSelection").AddComponent<EnvirSelection>();
        envir.ImageSprites = Environments;
        envir.SpriteChangeImage = NewImage(Environments[0]);
        NewButton("Next", null, _ => envir.RightClick());
        NewButton("Play", null, _ => envir.SceneLoad(3));
        envir.LoadingScreen = LoadingScreen();
    }

    static void LevelSelectionScene()
    {
        var levels = new GameObject("LevelSelection").AddComponent<LevelSelection>();
        // Each call gets its own n from 1 to 20, so each button passes its own level number. The
        // buttons start non-interactable, which keeps them out of both Tap and the screen listing.
        // Label and Lock become child 0 and child 1 and print nothing themselves.
        levels.LevelButtons = Enumerable.Range(1, 20).Select(n =>
        {
            var button = NewButton("Level", null, _ => levels.LevelButtonClickListner(n));
            button.interactable = false;
            new GameObject("Label", button.gameObject);
            new GameObject("Lock", button.gameObject);
            return button;
        }).ToArray();
        levels.LeveLNumberText = NewText("", null);
        NewButton("Play", null, _ => levels.LevelLoad(4));
        levels.LoadingScreen = LoadingScreen();
    }

    static void GamePlayScene()
    {
        var scripts = new GameObject("GP SCRIPTS");
        var game = scripts.AddComponent<GameManager>();
        var main = scripts.AddComponent<MainScript>();
        game.BulletText = NewText("", null);
        game.TargetText = NewText("Target : 0", null);
        main.TimeText = NewText("", null);
        game.EnvironmentGameObjects = Environments.Select(s => Hidden(NewImage(s).gameObject)).ToArray();
        main.Controls = new GameObject("Controls");
        NewButton("Pause", main.Controls, _ => game.PauseButtonClickListener());
        // The Shoot handler reads gun only when tapped, after the assignment at the end of this
        // method has run; only "hit" counts as a hit.
        GunMecanim gun = null;
        NewButton("Shoot", main.Controls, hit => gun.Fire(hit == "hit"));
        main.ObjectiveScreen = Hidden(new GameObject("ObjectiveScreen"));
        main.ObjectiveText = NewText("", main.ObjectiveScreen);
        NewButton("Ok", main.ObjectiveScreen, _ => game.ObjectiveOkClickListener());
        main.PauseScreen = Hidden(new GameObject("PauseScreen"));
        NewButton("Resume", main.PauseScreen, _ => game.ResumeClickListener());
        main.ObjFail = Hidden(new GameObject("ObjFail"));
        NewText("Level Failed", main.ObjFail);
        main.ObjSuccess = Hidden(new GameObject("ObjSuccess"));
        NewText("Level Complete", main.ObjSuccess);
        // Each overlay gets its own Home button, which goes to build index 1; only the success
        // screen has no Restart.
        foreach (var screen in new[] { main.PauseScreen, main.ObjFail, main.ObjSuccess })
        {
            NewButton("Home", screen, _ => game.HomeClickListener(1));
            if (screen != main.ObjSuccess) NewButton("Restart", screen, _ => game.RestartClickListener());
        }
        var player = new GameObject("Player");
        player.AddComponent<FPSInputControllerMobile>();
        player.AddComponent<PlayerHealth>();
        gun = new GameObject("Gun", player).AddComponent<GunMecanim>();
    }

    /// <summary>
    /// Load prints the old screen before switching, so once shown this text appears just ahead of
    /// the next scene's header.
    /// </summary>
    static GameObject LoadingScreen() => Hidden(NewText("Loading...", null).gameObject);

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static Text NewText(string text, GameObject parent)
    {
        var t = new GameObject("Text", parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image NewImage(Sprite sprite)
    {
        var image = new GameObject(sprite.name).AddComponent<Image>();
        image.overrideSprite = sprite;
        return image;
    }

    /// <summary>
    /// Tap matches buttons by this name and passes onClick the rest of the command line.
    /// </summary>
    static Button NewButton(string name, GameObject parent, Action<string> onClick)
    {
        var button = new GameObject(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }
}
