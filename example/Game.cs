/*
 * The host's commands: each line is what the player does (waits, taps, drags, types) or a look at
 * the screen. Taps call the public handler on the active component, as a Unity button does.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each input line into one player action against the objects the engine host holds now.
/// Every lookup scans the active objects again on each command, so nothing is cached between
/// commands.
/// </summary>
public static class Game
{
    public const float FrameTime = 1f / 60f;

    public static void Start(string prefsFile)
    {
        EngineHost.Reset(prefsFile);
        Scenes.Register();
        EngineHost.LoadScene("Splash");
    }

    public static void Quit() => EngineHost.Quit();

    /// <summary>
    /// Uses the invariant culture so "0.5" parses the same on any locale. Text that is not a number
    /// throws FormatException out of Command.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; false when the player quits.</summary>
    public static bool Command(string line)
    {
        // Splits into at most three words, so the third keeps its spaces: "set Name some text"
        // sets the whole "some text", and "click A.B x y" passes "x y" as one argument.
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "wait":
                // Seconds become a whole count of fixed 1/60 s steps. For example, wait 0.5 gives
                // 30 steps, wait 0.01 rounds 0.6 up to 1 step, and zero or a negative time runs no
                // steps.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) EngineHost.Step(FrameTime);
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "set":
                Set(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "axis":
                EngineHost.SetAxis(words[1], Number(words[2]));
                break;
            case "touch":
                // Splits the line again without the limit of three, because a touch needs seven
                // words: touch id phase x y dx dy. The phase matches a TouchPhase name, ignoring
                // case.
                var n = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                EngineHost.AddTouch(new Touch
                {
                    fingerId = int.Parse(n[1]),
                    phase = Enum.Parse<TouchPhase>(n[2], true),
                    position = new Vector2(Number(n[3]), Number(n[4])),
                    deltaPosition = new Vector2(Number(n[5]), Number(n[6]))
                });
                break;
            case "pause":
            case "resume":
                EngineHost.Pause(words[0] == "pause");
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                EngineHost.Log.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// A fresh snapshot on each use, so an object that one command activates is found by the next
    /// command.
    /// </summary>
    static GameObject[] Active => EngineHost.Objects.Where(o => o.activeInHierarchy).ToArray();

    static void Click(string target, string arg)
    {
        var parts = target.Split('.');
        // The target has the form Type.Method. The type is matched by its bare class name, and the
        // first matching component in object order wins.
        var component = Active.SelectMany(EngineHost.Components).FirstOrDefault(c => c.GetType().Name == parts[0]);
        // With no argument, only a public method with no parameters matches; with an argument,
        // only one that has exactly one parameter. Overloads with other parameter counts are never
        // picked.
        var method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            EngineHost.Log.WriteLine("nothing to click: " + target);
            return;
        }
        // Converts the single argument to the parameter's type. Enums are matched by name,
        // ignoring case; other types go through Convert with the invariant culture, so "3" becomes
        // the int 3 and "true" a bool.
        var args = arg == null ? new object[0] : new[] { Argument(arg, method.GetParameters()[0].ParameterType) };
        EngineHost.Run(() => method.Invoke(component, args));
    }

    static object Argument(string arg, Type type) =>
        type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

    static void Set(string name, string value)
    {
        // Only an active object with this exact name that carries a slider, input field or
        // dropdown qualifies. Checks run in that order, so an object with both a slider and an
        // input field has its slider set.
        var go = Active.FirstOrDefault(o => o.name == name && (o.GetComponent<Slider>() || o.GetComponent<InputField>() || o.GetComponent<Dropdown>()));
        if (go == null) EngineHost.Log.WriteLine("nothing to set: " + name);
        else if (go.GetComponent<Slider>()) go.GetComponent<Slider>().value = Number(value);
        else if (go.GetComponent<InputField>()) go.GetComponent<InputField>().text = value;
        else go.GetComponent<Dropdown>().value = int.Parse(value);
    }

    /// <summary>
    /// Walks up the parents recursively to build a root-first path such as Canvas/TopBar/Coins.
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    static void Show()
    {
        EngineHost.Log.WriteLine("scene " + EngineHost.SceneName);
        foreach (var go in Active)
            foreach (var c in EngineHost.Components(go))
            {
                // Only text, slider, button, input and dropdown components give a line; any other
                // component yields null and is skipped. A button that is not interactable is
                // printed as disabled.
                string shown =
                    c is Text t ? "text \"" + t.text + "\"" :
                    c is Slider s ? "slider " + s.value + " [" + s.minValue + ".." + s.maxValue + "]" :
                    c is Button b ? "button" + (b.interactable ? "" : " disabled") :
                    c is InputField f ? "input \"" + f.text + "\"" :
                    c is Dropdown d ? "dropdown " + string.Join(" | ", d.options.Select(o => o.text)) + " = " + d.value : null;
                if (shown != null) EngineHost.Log.WriteLine(Path(go) + ": " + shown);
            }
    }
}
