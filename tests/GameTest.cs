using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run of the player with empty prefs and drives the example's scenes with
// the host's typed commands. No script may throw.
public abstract class GameTest : IDisposable
{
    static readonly TextWriter console = Console.Out;
    protected StringWriter log = new StringWriter();

    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        Engine.Reset();
        MyGameConstants.HalloweenMode = false;
        Console.SetOut(log);
    }

    protected void Load(string scene)
    {
        Engine.LoadNow(scene);
        Engine.Frame();
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static string Screen { get { return Engine.ScreenText(); } }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }
    protected static bool Shown(string path) { return Engine.Find(path).activeInHierarchy; }
    protected static T Get<T>(string path) { return Engine.Find(path).GetComponent<T>(); }

    // Empties the log and says what it held.
    protected string Log()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
