using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh launch of the example on its own empty PlayerPrefs file, with what the game
/// prints kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    protected readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        Console.SetOut(output);
        Program.Start(prefs);
    }

    public void Dispose() => File.Delete(prefs);

    protected string Output => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Run(params string[] commands) => Array.ForEach(commands, Program.Run);

    protected static T Script<T>() where T : MonoBehaviour => Program.Script<T>();

    /// <summary>
    /// A returning player's way into a scene, as a level button or Next loads it.
    /// </summary>
    protected static void Open(int buildIndex)
    {
        PlayerPrefs.SetInt("once", 1);
        SceneManager.LoadScene(buildIndex);
        Run("wait 0.1");
    }
}
