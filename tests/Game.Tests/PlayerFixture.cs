// Runs the engine as the player does: each test gets its own persistent folder and a captured log.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayerTest : IDisposable
{
    protected readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected PlayerTest()
    {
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
