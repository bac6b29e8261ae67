using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene through the host, with the log caught, and finds what the tests look at.</summary>
static class Play
{
    public static StringWriter Log;

    public static void Scene(string name, params string[] lines)
    {
        Log = new StringWriter();
        Engine.Out = Log;
        Time.timeScale = 1;
        Host.Start(name);
        Host.Run(lines);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Active(string name) => GameObject.Find(name) != null;
    public static int Count(string line) => Log.ToString().Split('\n').Count(l => l.Trim() == line);
    public static bool Logged(string line) => Count(line) > 0;

    /// <summary>What show prints of the named object.</summary>
    public static string Shown(string name)
    {
        int from = Log.ToString().Length;
        Host.Run("show");
        return Log.ToString().Substring(from).Split('\n').FirstOrDefault(l => l.StartsWith("  " + name + " ("));
    }
}
