// Boots the game with the example's scenes on a fresh PlayerPrefs file, as the program starts it,
// and drives it with the commands a user types.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter _console = Console.Out;
    readonly string _folder = Directory.CreateTempSubdirectory("jelly").FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", Path.Combine(_folder, "prefs.json"));
        Console.SetOut(Log);
        Start();
    }

    /// <summary>Starts the program as a new process would: the game's static values are fresh.</summary>
    protected void Start()
    {
        foreach (var field in typeof(UserData).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (!typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsLiteral) field.SetValue(null, null);
        Host.Start();
    }

    /// <summary>Quits and starts the program again on the same PlayerPrefs file.</summary>
    protected void Restart()
    {
        Host.Run("quit");
        Start();
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    /// <summary>The Nth active object of that name, or null.</summary>
    protected static GameObject Find(string name, int n = 1)
    {
        var found = Host.Find(name);
        return found.Count >= n ? found[n - 1] : null;
    }

    /// <summary>What `show` prints for that object.</summary>
    protected static string Shown(string name, int n = 1)
    {
        return Host.Describe(Find(name, n));
    }

    /// <summary>The lines logged since the last call.</summary>
    protected string TakeLog()
    {
        var text = Log.ToString();
        Log.GetStringBuilder().Clear();
        return text;
    }

    protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    /// <summary>From a first start, the login bonus closed, to the Game scene of that stage, its board
    /// built and the block ready; the tutorial of a first play is skipped unless asked for.</summary>
    protected void OpenStage(int stage, int level = 1, bool tutorial = false)
    {
        if (!tutorial) PlayerPrefs.SetInt("key_first_play", 1);
        Run("wait 1", "tap LoginOk");
        for (int i = 1; i < level; i++) Run("tap RightButton", "wait 0.5");
        Run("tap LevelButton" + level, "wait 1", "tap StageItem(Clone) " + stage, "wait 2");
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", null);
        Directory.Delete(_folder, true);
    }
}
