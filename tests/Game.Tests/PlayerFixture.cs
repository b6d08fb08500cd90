// Runs the engine as the player does: each test gets its own persistent folder and a captured log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayerTest : IDisposable
{
    protected readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    // Each test is a fresh start of the app: the game's static state (and the stand-ins' that the game
    // assembly holds, and Application's settings) goes back to what it was before any test ran.
    static readonly List<(FieldInfo field, object value)> statics = typeof(DeadHunter).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters).Append(typeof(Application))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral).Select(f => { try { return (f, Copy(f.GetValue(null))); } catch (Exception) { return (null, null); } })
        .Where(s => s.f != null).ToList();

    static object Copy(object value) =>
        value is Array array ? array.Clone()
        : value is ICollection && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value)
        : value;

    static void RestoreStatics()
    {
        foreach (var (field, value) in statics)
            if (!field.IsInitOnly) field.SetValue(null, Copy(value));
            else if (field.GetValue(null) is Array array) Array.Copy((Array)value, array, array.Length);
            else if (field.GetValue(null) is IList list && value is IList saved) { list.Clear(); foreach (object o in saved) list.Add(o); }
            else if (field.GetValue(null) is IDictionary map && value is IDictionary savedMap) { map.Clear(); foreach (DictionaryEntry e in savedMap) map.Add(e.Key, e.Value); }
    }

    protected PlayerTest()
    {
        RestoreStatics();
        Directory.CreateDirectory(persistent);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
        Console.SetOut(log);
    }

    /// <summary>Starts the player on a scene and runs frames, as `dotnet run --project player` does.</summary>
    protected void Play(string scene, int frames)
    {
        Engine.Boot(scene);
        Engine.Frames(frames);
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        // Scripts of this test must not hear the next test's static events (e.g. a language change).
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) if (mb) UnityEngine.Object.DestroyImmediate(mb.gameObject);
        Console.SetOut(stdout);
        Directory.Delete(persistent, true);
    }
}
