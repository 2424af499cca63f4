using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the game does on a fresh start: the scripts' statics as at launch, cleared
/// PlayerPrefs in a file of the test's own, and "Scene" loaded by the example's Commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> launchStatics;
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        var fields = typeof(PlayerScript).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (launchStatics == null) launchStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (var pair in launchStatics) pair.Key.SetValue(null, pair.Value);
        PlayerPrefs.FilePath = prefs;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        UnityEngine.Purchasing.Store.ClearForTest();
        Start();
    }

    // A fresh start of the game; PlayerPrefs are kept.
    protected string Start() => Do(() => Commands.Start());

    // Runs commands and gives back what they printed; a script's error fails the test.
    protected string Run(params string[] commands)
    {
        string output = Do(() => { foreach (var c in commands) Commands.Run(c); });
        Assert.DoesNotContain("[error]", output);
        return output;
    }

    static string Do(Action action)
    {
        var writer = new StringWriter();
        var old = Console.Out;
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }

    protected string Show(string name) => Run("show " + name);

    protected Vector3 Position(string name)
    {
        var m = Regex.Match(Show(name), @"pos=\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        Assert.True(m.Success, name + " not found");
        float F(int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
        return new Vector3(F(1), F(2), F(3));
    }

    protected string Pref(string key) => Run("prefs").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(key + "="))?.Substring(key.Length + 1);

    protected string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    // A tap below the ball's Point starts a run; gameStarted comes 0.3 s later.
    protected void StartRun() => Run("tap 960 100", "wait 0.4");

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
