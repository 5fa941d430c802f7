using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as a Unity game does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the host starts it: the game's statics back at their first values, the
/// engine emptied, a fresh save folder, the host's scene built and the frames run up to the menu.
/// Commands are the host's own (Commands.Run), so a test types what a player would.
/// </summary>
public sealed class GameRun : IDisposable
{
    static readonly Assembly[] GameAssemblies = { typeof(SGame).Assembly, typeof(Scene).Assembly };
    static readonly Dictionary<FieldInfo, object> FirstValues = snapshot();

    public readonly string DataFolder;
    public readonly List<string> Log = new List<string>();

    public GameRun(string dataFolder = null, bool toMenu = true)
    {
        restoreStatics();
        Engine.Reset();
        UnityEngine.Purchasing.UnityPurchasing.ApprovePurchases = false;
        AppLovin.NoAds = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("game-test").FullName;
        Application.persistentDataPath = DataFolder;
        Application.logMessageReceived += onLog;
        Scene.Build();
        if (toMenu)
            Assert.True(WaitFor(() => SGame.go.dialog.Intro.ready() && SGame.go.dialog.Intro.gameObject.activeSelf, 10), "the menu shows");
        com.rand.seed(1); // SCom.Start drew its seed from the clock: every run draws the same from here
    }

    /// <summary>Runs the host's command lines, one after the other.</summary>
    public void Do(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Run(line);
    }

    /// <summary>Runs frames until the condition holds or the seconds are over; true when it held.</summary>
    public bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            if (condition())
                return true;
            Engine.Frame();
        }
        return condition();
    }

    public bool Logged(string text) => Log.Any(l => l.Contains(text));

    /// <summary>Plays from the menu until the wave of the flight has died (the world paused, not in game).</summary>
    public void FlyToEnd(float seconds = 60)
    {
        Do("tap ButtonPlay");
        Assert.True(WaitFor(() => SGame.inGame(), 5), "the flight starts");
        Assert.True(WaitFor(() => !SGame.inGame(), seconds), "the flight ends");
    }

    void onLog(string condition, string stackTrace, LogType type)
    {
        Log.Add(condition);
        if (type == LogType.Exception)
            throw new Xunit.Sdk.XunitException("the game threw: " + condition);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= onLog;
        // Answers that the stand-ins still owe (store, ads, leaderboard) arrive before the next run.
        for (int i = 0; i < 120; i++)
            Engine.Frame();
        Engine.Reset();
    }

    static Dictionary<FieldInfo, object> snapshot()
    {
        var values = new Dictionary<FieldInfo, object>();
        foreach (FieldInfo f in statics())
        {
            RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle);
            values[f] = f.GetValue(null);
        }
        return values;
    }

    /// <summary>
    /// Values back as they were at first; a static object of the game's own (the World, the saved
    /// settings) is made anew and a static collection emptied.
    /// </summary>
    static void restoreStatics()
    {
        foreach (var (f, first) in FirstValues)
        {
            if (f.IsInitOnly)
            {
                if (f.GetValue(null) is IList list && !list.IsFixedSize)
                    list.Clear();
                else if (f.GetValue(null) is object set && set.GetType().GetMethod("Clear", Type.EmptyTypes) is MethodInfo clear && !(set is Array))
                    clear.Invoke(set, null);
                continue;
            }
            bool own = first != null && GameAssemblies.Contains(first.GetType().Assembly) && !(first is Delegate) && !(first is UnityEngine.Object);
            f.SetValue(null, own ? Activator.CreateInstance(first.GetType(), true) : first);
        }
    }

    static IEnumerable<FieldInfo> statics() =>
        GameAssemblies.SelectMany(a => a.GetTypes())
            .Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.Name.Contains("<"));
}
