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
        PlayerPrefs.FilePath = prefs;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        UnityEngine.Purchasing.Store.ClearForTest();
        Start();
    }

    // A fresh launch of the game: the scripts' statics as at launch; PlayerPrefs and the store's records are kept.
    protected string Start()
    {
        var fields = typeof(PlayerScript).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (launchStatics == null) launchStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (var pair in launchStatics) pair.Key.SetValue(null, pair.Value);
        return Do(() => Commands.Start());
    }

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

    // The ball held at a point for a while, standing in for the swings that would keep it up.
    protected void Hold(float seconds, float x = 0, float y = 8)
    {
        for (float left = seconds; left > 0; left -= 1) Run($"move {x} {y}", "wait " + Math.Min(1, left).ToString(CultureInfo.InvariantCulture));
    }

    // The first object whose name starts so, at or right of x.
    protected GameObject First(string prefix, float minX = float.MinValue) =>
        Engine.Objects.Where(o => o.activeInHierarchy && o.name.StartsWith(prefix) && o.transform.position.x >= minX)
            .OrderBy(o => o.transform.position.x).FirstOrDefault();

    protected string MoveTo(Vector3 p, float dx = 0, float dy = 0) =>
        Run(string.Format(CultureInfo.InvariantCulture, "move {0} {1}", p.x + dx, p.y + dy));

    // Falling below y = -10 ends the run at once.
    protected void Die() => Run("move 0 -11", "wait 0.1");

    // The store pays for the next purchase, and the premium panel's buy button buys the VIP pack.
    protected void BuyVip()
    {
        UnityEngine.Purchasing.Store.PayForTest();
        Run("tap premium", "tap Buying4.99");
    }

    // The hard button shows 2 s after a run starts; a tap on it plays an ad and loads SceneHard.
    protected void GoToHard()
    {
        StartRun();
        Hold(1.8f);
        Run("tap 100 1040", "wait 0.1");
        Assert.Equal("SceneHard", Scene);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
