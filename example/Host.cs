// The host: what the Unity player and its scene files do here. It registers the scene builders,
// loads a scene and runs input lines: "N token..." runs N frames with those tokens held, "show"
// prints the screen, "#..." and blank lines are skipped.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Loads the scene with the input cleared and the random numbers from their start; the game's own
    /// static fields stay.</summary>
    public static void Start(string scene)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.builders["MainMenu"] = Scenes.MainMenu;
        SceneManager.builders["EnemyTest"] = Scenes.EnemyTest;
        SceneManager.builders["Cemetry"] = Scenes.Cemetry;
        Engine.quit = false;
        UnityEngine.Random.InitState(1);
        Input.mousePosition = Vector3.zero;
        Engine.Load(scene, true);
    }

    public static void Run(params string[] lines)
    {
        foreach (var raw in lines)
        {
            var line = raw.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            if (line == "show") { Engine.Show(); continue; }
            var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = int.Parse(tokens[0]);
            for (int f = 0; f < frames && !Engine.quit; f++)
            {
                Input.held.Clear();
                Input.axes.Clear();
                Action ui = null;
                foreach (var token in tokens.Skip(1)) ui += Token(token, f == 0);
                Engine.Frame(ui);
            }
        }
    }

    /// <summary>Holds a key, button or axis, or moves the pointer; a click or set, on the first frame, is handed back.
    /// In a name, "_" stands for a space.</summary>
    static Action Token(string token, bool first)
    {
        var kv = token.Split('=', 2);
        if (kv.Length == 1) { Input.held.Add(token); return null; }
        var target = kv[1].Split(':', 2);
        string name = target[0].Replace('_', ' ');
        if (kv[0] == "mouse") Input.mousePosition = Pointer(name);
        else if (kv[0] == "click") return first ? () => Click(name) : null;
        else if (kv[0] == "set") return first ? () => Set(name, target[1]) : null;
        else Input.axes[kv[0].Replace('_', ' ')] = float.Parse(kv[1]);
        return null;
    }

    /// <summary>"960,540", or the name of an object to point at through the main camera.</summary>
    static Vector3 Pointer(string at)
    {
        var xy = at.Split(',');
        if (xy.Length == 2 && float.TryParse(xy[0], out var x)) return new Vector3(x, float.Parse(xy[1]), 0);
        return Camera.main.WorldToScreenPoint(GameObject.Find(at).transform.position);
    }

    static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
    }

    static void Set(string name, string value)
    {
        var target = GameObject.Find(name);
        var slider = target?.GetComponent<Slider>();
        var field = target?.GetComponent<TMP_InputField>();
        if (slider != null) slider.value = float.Parse(value);
        if (field != null)
        {
            field.text = value;
            field.onEndEdit.Invoke(value);
        }
    }
}
