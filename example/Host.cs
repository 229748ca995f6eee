// The host's part of the engine: boots the game with its scenes and carries out the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Boot();
    }

    /// <summary>Carries out one command line; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0) return true;
        Console.WriteLine("> " + line);
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "wait":
                float seconds;
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Advance(seconds);
                else Console.WriteLine("wait takes seconds, e.g. wait 0.5");
                break;
            case "tap": Tap(arg); break;
            case "swipe": Swipe(arg); break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key)) Console.WriteLine("no key " + arg + " (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
                else { Engine.PressKey(key); Engine.Frame(); }
                break;
            case "show": Show(arg); break;
            case "prefs":
                foreach (var pair in Engine.Prefs) Console.WriteLine(pair.Key + " = " + pair.Value);
                break;
            case "background": Engine.Pause(true); break;
            case "foreground": Engine.Pause(false); break;
            case "quit": Engine.Quit(); return false;
            default: Console.WriteLine("unknown command " + command + " (wait S, tap NAME [N], swipe DIR, key NAME, show [NAME], prefs, background, foreground, quit)"); break;
        }
        return true;
    }

    /// <summary>The active objects named name, in hierarchy order; NAME N in a command picks the Nth.</summary>
    public static List<GameObject> Find(string name)
    {
        return Walk().Where(go => go.name == name).ToList();
    }

    static void Tap(string arg)
    {
        int index = 1;
        int space = arg.LastIndexOf(' ');
        if (space > 0 && int.TryParse(arg.Substring(space + 1), out index)) arg = arg.Substring(0, space);
        else index = 1;
        var found = Find(arg);
        if (found.Count < index || index < 1)
        {
            Console.WriteLine("no active object " + arg);
            return;
        }
        UICamera.Tap(found[index - 1]);
    }

    static void Swipe(string direction)
    {
        switch (direction)
        {
            case "left": UICamera.Swipe(new Vector2(-40f, 0f)); break;
            case "right": UICamera.Swipe(new Vector2(40f, 0f)); break;
            case "up": UICamera.Swipe(new Vector2(0f, 40f)); break;
            case "down": UICamera.Swipe(new Vector2(0f, -40f)); break;
            default: Console.WriteLine("swipe left, right, up or down"); break;
        }
    }

    static void Show(string name)
    {
        var scenes = new List<string> { SceneManager.GetActiveScene().name };
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            var scene = SceneManager.GetSceneAt(i);
            if (!scenes.Contains(scene.name)) scenes.Add(scene.name);
        }
        Console.WriteLine("scenes: " + string.Join(", ", scenes));
        var roots = name.Length == 0 ? null : Find(name);
        foreach (var go in Walk())
        {
            if (roots != null && !roots.Any(root => go.transform == root.transform || go.transform.IsChildOf(root.transform))) continue;
            Console.WriteLine(Describe(go));
        }
    }

    /// <summary>One line for an object: its path, world position, text, sprite and whether its button takes clicks.</summary>
    public static string Describe(GameObject go)
    {
        string path = go.name;
        for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        var p = go.transform.position;
        string line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##})", path, p.x, p.y, p.z);
        var label = go.GetComponent<UILabel>();
        if (label != null) line += " text \"" + label.text + "\"";
        var text = go.GetComponent<UnityEngine.UI.Text>();
        if (text != null) line += " text \"" + text.text + "\"";
        var sprite = go.GetComponent<UISprite>();
        if (sprite != null) line += " sprite " + sprite.spriteName;
        var button = go.GetComponent<UIButton>();
        if (button != null) line += button.isEnabled && button.enabled ? " button on" : " button off";
        return line;
    }

    /// <summary>Every active object of the loaded scenes, depth first from the roots.</summary>
    static IEnumerable<GameObject> Walk()
    {
        var roots = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList();
        var stack = new Stack<Transform>(Enumerable.Reverse(roots));
        while (stack.Count > 0)
        {
            var t = stack.Pop();
            if (!t.gameObject.activeInHierarchy) continue;
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
        }
    }
}
