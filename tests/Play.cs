/*
 * Base of every test class. xUnit builds a new instance for each test, so the constructor resets
 * the engine on a new temporary folder and registers the scenes before every test. Since the
 * helpers all go through static calls, the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's own scenes from a fresh engine with its own prefs folder.</summary>
public abstract class Play
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Engine.Reset(folder);
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Game.Frame();
    }

    protected static void Do(params string[] actions)
    {
        foreach (string action in actions)
            Game.Do(action);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
    /// <summary>
    /// A missing object counts as hidden.
    /// </summary>
    protected static bool Shown(string name) => Game.Find(name)?.activeInHierarchy == true;
    /// <summary>
    /// TextMesh is tried first, then the UI Text.
    /// </summary>
    protected static string Text(string name) => Get<TextMesh>(name)?.text ?? Get<UnityEngine.UI.Text>(name).text;

    /// <summary>What the game printed while the action ran.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // The old writer is put back even if the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
