using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and ApplicationModel are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the game's first state, keeps its records in a new temporary folder and
/// reads the log; it plays through the host as a user types.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static readonly (FieldInfo, object)[] firstState = typeof(ApplicationModel).GetFields().Select(f => (f, f.GetValue(null))).ToArray();
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        foreach ((FieldInfo field, object value) in firstState)
        {
            field.SetValue(null, value);
        }
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.quitRequested = false;
        Screen.width = 800;
        Screen.height = 480;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected string Log => output.ToString();

    protected static string RecordsFile => Path.Combine(Application.persistentDataPath, "WASapplprops.txt");

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    /// <summary>The level as the menu hands it on, after its first frame.</summary>
    protected static CalcClosestObjectBurn StartLevel(int season, int difficulty)
    {
        ApplicationModel.season = season;
        ApplicationModel.difficulty = difficulty;
        Host.Load(2);
        Run("frames 1");
        return Get<CalcClosestObjectBurn>("Level");
    }
}
