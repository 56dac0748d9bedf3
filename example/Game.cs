/*
 * Drives the game from a console in place of a player. Main takes the screen size and a scene from
 * the arguments, loads the scene, then plays each line read from standard input until input ends
 * or the game quits. A line is one of three things: "show" with an object's name, "click" with a
 * menuController method, or an optional frame count followed by keys and mouse moves. Each frame
 * sets the input, steps the engine by dt, then loads any scene a script asked for. After every
 * line, Report prints only the texts whose visible contents changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Unity's part: loads the scenes, runs a frame for each typed line and shows what the player sees.
public static class Game
{
    /// <summary>
    /// Fixed frame length in seconds, so twenty frames make one second of game time: "20 w" holds W
    /// for one second.
    /// </summary>
    public const float dt = 0.05f;
    /// <summary>
    /// Last text printed for each Text. It is null while the text is hidden, so the text is printed
    /// again when it reappears.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main(string[] args)
    {
        string scene = "0";
        for (int i = 0; i < args.Length; i++)
        {
            // ++i takes the value after the flag; any other argument is taken as the scene.
            if (args[i] == "-screen-width") Screen.width = int.Parse(args[++i]);
            else if (args[i] == "-screen-height") Screen.height = int.Parse(args[++i]);
            else scene = args[i];
        }
        Load(scene);
        Report();
        string line;
        while ((line = Console.ReadLine()) != null && Play(line)) { }
    }

    public static void Load(string scene)
    {
        Engine.Clear();
        shown.Clear();
        SceneManager.requested = null;
        Console.WriteLine("scene " + scene);
        Scenes.Build(scene);
        // One frame with no input runs the new scene's Awake, Start and first Update before
        // anything is reported.
        Frame(new string[0]);
    }

    // Plays one typed line; false once the game has quit.
    public static bool Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.FirstOrDefault() == "show")
        {
            // Substring keeps everything after "show ", so a name may contain spaces.
            Show(line.Substring(5));
        }
        else if (words.FirstOrDefault() == "click")
        {
            var menu = Engine.components.OfType<menuController>().FirstOrDefault();
            // GetMethod finds only public methods by the typed name; an unknown name invokes
            // nothing.
            if (menu != null) typeof(menuController).GetMethod(words[1])?.Invoke(menu, null);
            // A click's scene load happens at once, without stepping a frame.
            LoadRequested();
        }
        else
        {
            int frames = 1;
            // A leading number repeats the rest of the line. For example, "10 w mx=2" holds W and
            // moves the mouse for ten frames, stopping early if the game quits.
            if (words.Length > 0 && int.TryParse(words[0], out int n))
            {
                frames = n;
                words = words.Skip(1).ToArray();
            }
            for (int i = 0; i < frames && !Application.quitCalled; i++) Frame(words);
        }
        Report();
        if (Application.quitCalled) Console.WriteLine("quit");
        return !Application.quitCalled;
    }

    // Prints each UI text that the player sees change.
    static void Report()
    {
        foreach (var t in Engine.components.OfType<Text>())
        {
            // Lines are joined with spaces so each text prints on one line. A disabled or inactive
            // text counts as null and prints nothing.
            string now = t.enabled && t.gameObject.activeInHierarchy ? string.Join(" ", t.text.Split('\n', StringSplitOptions.RemoveEmptyEntries)).Trim() : null;
            if (now != null && now != shown.GetValueOrDefault(t, "")) Console.WriteLine((t.name + ": " + now).TrimEnd());
            shown[t] = now;
        }
    }

    static void Frame(string[] words)
    {
        // Mouse axes reset each frame, so a move lasts only for the frame that names it. Keys
        // repeated on later frames give no new key-down.
        Input.axes["Mouse X"] = Input.axes["Mouse Y"] = 0;
        var keys = new List<KeyCode>();
        foreach (var w in words)
        {
            if (w.StartsWith("mx=")) Input.axes["Mouse X"] = float.Parse(w.Substring(3), CultureInfo.InvariantCulture);
            else if (w.StartsWith("my=")) Input.axes["Mouse Y"] = float.Parse(w.Substring(3), CultureInfo.InvariantCulture);
            else keys.Add(Input.Key(w));
        }
        Input.Hold(keys);
        Engine.Step(dt);
        LoadRequested();
    }

    static void LoadRequested()
    {
        // Load clears the request, so one LoadScene call loads the scene once.
        if (SceneManager.requested is int scene) Load(scene.ToString());
    }

    // What the editor's inspector shows of an object.
    static void Show(string name)
    {
        var g = Engine.objects.Find(o => o.name == name);
        if (g == null)
        {
            Console.WriteLine(name + ": not in the scene");
            return;
        }
        Console.WriteLine($"{name}: position {g.transform.position} forward {g.transform.forward} active {g.activeInHierarchy}");
        foreach (var c in g.GetComponents<Component>().Where(c => c is not Transform))
        {
            // Null for components with no enabled flag, so nothing is printed about them being
            // enabled.
            bool? on = c is Behaviour b ? b.enabled : c is Renderer r ? r.enabled : c is Collider k ? k.enabled : null;
            string more = c is Camera cam ? $" fieldOfView {cam.fieldOfView:F1} rect {cam.rect}" : c is Light l ? " color " + l.color : "";
            Console.WriteLine($"  {c.GetType().Name}{(on == null ? "" : " enabled " + on)}{more}");
        }
    }
}
