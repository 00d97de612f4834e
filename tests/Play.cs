// Test helper: each test starts the program afresh, as a player would, with its own PlayerPrefs
// file, feeds it typed commands and reads what it printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static StringWriter output;

    /// <summary>
    /// A fresh start; with keepPrefs the previous run's PlayerPrefs file is kept (a second start).
    /// </summary>
    public static void Start(string scene = "Game", string cohortPath = null, bool keepPrefs = false)
    {
        if (!keepPrefs)
        {
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        }
        output = new StringWriter();
        Console.SetOut(output);
        GameHost.Boot(scene, cohortPath);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            GameHost.Execute(line);
        }
    }

    public static string Log
    {
        get { return output.ToString(); }
    }

    /// <summary>
    /// A cohort file for the remote-config stand-in, in a file of its own.
    /// </summary>
    public static string CohortFile(string json)
    {
        string path = Path.Combine(Path.GetTempPath(), "cohort-" + Guid.NewGuid() + ".json");
        File.WriteAllText(path, json);
        return path;
    }

    public static string Screen()
    {
        return GameHost.ScreenText();
    }
}
