using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a fresh world with its own save folder and the Menu scene of example/
/// loaded, then runs the example's own commands.
/// </summary>
public abstract class Play : IDisposable
{
    const string Costs = "\"damageCost\":10,\"projectilesCost\":20,\"fireRateCost\":30,\"shieldCost\":5,\"livesCost\":50";
    protected readonly string saveFile;

    protected Play ()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
        saveFile = Path.Combine (Application.persistentDataPath, "playerInfo.dat");
        Scenes.Load ();
    }

    public void Dispose ()
    {
        Directory.Delete (Application.persistentDataPath, true);
    }

    /// <summary>
    /// Runs the commands in turn and gives the last screen.
    /// </summary>
    protected static string Run (params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
        {
            screen = Program.Execute (command);
        }
        return screen;
    }

    /// <summary>
    /// A save with the starting costs and the given JSON fields.
    /// </summary>
    protected void Save (string fields)
    {
        File.WriteAllText (saveFile, "{" + Costs + "," + fields + "}");
    }

    protected string NewGame (string fields = null)
    {
        if (fields != null)
        {
            Save (fields);
        }
        return Run ("click NewGame");
    }

    protected static GameObject Find (string name)
    {
        return Host.Objects.FirstOrDefault (o => o.name == name);
    }

    protected static int Count (string name)
    {
        return Host.Objects.Count (o => o.name == name);
    }

    protected static T Get<T> (string name) where T : Component
    {
        return Find (name).GetComponent<T> ();
    }

    protected static string Shoot (string target, string shot = "Bolt")
    {
        return Run ("spawn " + shot, "hit " + shot + " " + target);
    }

    protected static string Die ()
    {
        return Run ("spawn AsteroidSmall", "hit Player AsteroidSmall");
    }

    /// <summary>
    /// Two deaths: the second comes after the respawn (5 s) and its shield (4 s).
    /// </summary>
    protected static string GameOver ()
    {
        Die ();
        Run ("wait 9.5");
        return Die ();
    }
}
