using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run of the program: no objects, no saved preferences, the
/// game's static values as at launch, and the example's scenes registered.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>The game's static values as the program starts; a plugin's own instance is made anew.</summary>
    static readonly (FieldInfo, object)[] Launch = typeof(GamePlayManager).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<"))
        .SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
        .ToList() // every class constructor first: one may set another class's static (an event handler)
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Engine.Reset();
        foreach (var (field, value) in Launch)
            field.SetValue(null, value != null && value.GetType() == field.DeclaringType ? Activator.CreateInstance(field.DeclaringType, true) : value);
        AudioListener.volume = 1;
        Scenes.Register();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Runs the example's commands, as typed at the start.</summary>
    protected void Run(params string[] commands)
    {
        foreach (var c in commands)
            Commands.Execute(c);
    }

    /// <summary>What the program printed so far.</summary>
    protected string Log => output.ToString();

    protected static GameObject Find(string name) => Commands.Objects(name).Single();
    protected static T Get<T>(object target, string field) => (T)Engine.Get(target, field);

    /// <summary>Into the gameplay scene at a level (0 is free roam), past the hints already seen
    /// once per profile, with the task text closed.</summary>
    protected void Play(int level, int coins = 100)
    {
        GlobalVariables.iCurrentLevel = level;
        GlobalVariables.mGameMode = level == 0 ? eGAMEPLAY_MODE.FREEROAM : eGAMEPLAY_MODE.FREESTYLE;
        PlayerPrefs.SetInt(GlobalVariables.sShowButtonIns, 1);
        PlayerPrefs.SetInt("ShowInstructionOnce", 1);
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, coins);
        Run("scene GamePlay", "wait 0.5", "tap OkButton");
    }
}
