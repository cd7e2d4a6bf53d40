using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static: one test at a time, each from a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example host started as a player starts it, with PlayerPrefs in a file of the test's own;
/// commands go through the host, and what it prints is kept in Output.
/// </summary>
public sealed class Game : IDisposable
{
    static readonly TextWriter Screen = Console.Out;
    readonly string prefs = Path.GetTempFileName();
    public readonly StringWriter Output = new StringWriter();

    /// <summary>Starts at the Logo scene and waits for the menu, PlayerPrefs holding the given lines.</summary>
    public Game(bool invincible = false, params string[] savedPrefs)
    {
        File.WriteAllLines(prefs, savedPrefs);
        Console.SetOut(Output);
        Restart(invincible);
    }

    /// <summary>A later start: a fresh world that reads the same PlayerPrefs file.</summary>
    public void Restart(bool invincible = false)
    {
        PlayerPrefs.FilePath = prefs;
        // As in a new process, the SDK's static events keep no handler from an earlier world.
        foreach (FieldInfo handlers in typeof(MobPowerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            handlers.SetValue(null, null);
        }
        Program.Start(invincible, 7);
        Do("wait 6");
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static BoxClass Target => Find<BoxControl>().Target;

    /// <summary>Taps the side the box above the target asks for.</summary>
    public void Hit(int taps = 1)
    {
        for (int i = 0; i < taps; i++)
        {
            Do(Target.NextBox.Type == 1 ? "tap right" : "tap left");
        }
    }

    /// <summary>Plays on until the box above the target asks for a side, then taps the other.</summary>
    public void Miss()
    {
        while (Target.NextBox.Type != 1 && Target.NextBox.Type != 2)
        {
            Hit();
        }
        Do(Target.NextBox.Type == 1 ? "tap left" : "tap right");
    }

    /// <summary>Endless mode, unlocked, with the countdown over.</summary>
    public static Game Endless(params string[] savedPrefs)
    {
        var game = new Game(false, new[] { "StoryOver=1" }.Concat(savedPrefs).ToArray());
        game.Do("click Endless", "wait 3.2");
        return game;
    }

    public void Dispose()
    {
        Console.SetOut(Screen);
        File.Delete(prefs);
        Assert.Empty(World.Exceptions);
    }
}
