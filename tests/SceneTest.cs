using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene with its own PlayerPrefs file and keeps what the app writes to the console.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest(int level)
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(log);
        Engine.Load(level);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Command(command);
        }
    }

    /// <summary>
    /// Hides a resource file while the action runs, as if it were missing from the build.
    /// </summary>
    protected static void WithoutResource(string path, Action action)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        File.Move(file, file + ".hidden");
        try
        {
            action();
        }
        finally
        {
            File.Move(file + ".hidden", file);
        }
    }
}
