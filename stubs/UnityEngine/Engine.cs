// Stand-in for the Unity engine's player loop, scenes, time, prefs and device: only the members that
// src/ and host/ use, plus three calls for the host and the tests (Run, Tap, ScreenLines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        // A frame is a fixed step of real time: 1/64 s, so that sums of steps stay exact.
        public const double Step = 1.0 / 64;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int? pending;
        static readonly List<(IEnumerator routine, double until)> _routines = new List<(IEnumerator, double)>();
        static double _now, _scaledNow;
        static bool _tapped;

        /// <summary>Runs frames for the given seconds of real time; a tap's frame is the first of them.</summary>
        public static void Run(double seconds)
        {
            if (pending != null) Load();
            var end = _now + seconds - (_tapped ? Step : 0);
            _tapped = false;
            while (_now < end) Frame();
        }

        /// <summary>Taps an active, interactable button by name, then runs one frame.</summary>
        public static void Tap(string name, string argument)
        {
            var button = objects.Where(o => o.name == name && o.activeInHierarchy)
                .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
            if (button == null) return;
            button.onClick(argument);
            Frame();
            _tapped = true;
        }

        /// <summary>Each active object of the scene in layout order: a text, a [button] or a sprite's name.</summary>
        public static List<string> ScreenLines() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Select(c => c switch
            {
                Text t => t.text,
                Button b when b.interactable => "[" + b.name + "]",
                Image i => i.overrideSprite?.name,
                _ => null
            }).Where(line => line != null).ToList();

        internal static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, null);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                _routines.Add((routine, _scaledNow + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void StartAll()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        static void Frame()
        {
            _now += Step;
            Time.deltaTime = (float)Step * Time.timeScale;
            _scaledNow += Time.deltaTime;
            StartAll();
            foreach (var behaviour in Behaviours()) Call(behaviour, "Update");
            foreach (var waiting in _routines.ToList().Where(r => _scaledNow >= r.until))
            {
                _routines.Remove(waiting);
                Resume(waiting.routine);
            }
            // A load takes effect at the end of the frame.
            if (pending != null) Load();
        }

        static void Load()
        {
            foreach (var line in ScreenLines()) Console.WriteLine(line);
            foreach (var o in objects) o.dropped = true;
            objects.Clear();
            _routines.Clear();
            var scene = SceneManager.BuildList[pending.Value];
            pending = null;
            Console.WriteLine("== " + scene.name + " ==");
            scene.layout();
            StartAll();
            // The new scene's first frame follows, so that it is shown as its scripts set it up.
            Frame();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        // Kept in a file in the working folder, so progress lasts between runs.
        public const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine(url);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes in build order, each with the method that lays it out as the editor would.</summary>
        public static (string name, Action layout)[] BuildList;

        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(BuildList, s => s.name == sceneName));
    }
}
