using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene "game" from a save of the test's own, runs frames and clicks as the example does.
/// </summary>
static class Scene
{
    const float Step = 0.05f;

    public static Game game => Game.Instance;

    public static string Save => PlayerPrefs.GetString("GameData", "");

    public static void Start(string save, bool debug = false, bool reset = false)
    {
        PlayerPrefs.DeleteAll();
        if (save != null)
            PlayerPrefs.SetString("GameData", save);
        GameScene.debug = debug;
        GameScene.reset = reset;
        Load();
    }

    public static void Load()
    {
        Time.timeScale = 1;
        GameScene.Register();
        Application.LoadLevel("game");
        Engine.Frame(Step);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            Engine.Frame(Step);
    }

    public static void Click(string name, string method, object value = null) => GameObject.Find(name).SendMessage(method, value);

    public static bool Sounding(string name) => Engine.Objects.Any(o => o.name == name && o.GetComponent<AudioSource>().isPlaying);

    // What the action writes to the console or, with error, to standard error.
    public static string Printed(Action action, bool error = false)
    {
        var text = new StringWriter();
        var old = error ? Console.Error : Console.Out;
        if (error) Console.SetError(text); else Console.SetOut(text);
        try { action(); }
        finally { if (error) Console.SetError(old); else Console.SetOut(old); }
        return text.ToString();
    }
}
