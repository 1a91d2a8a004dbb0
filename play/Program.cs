// The start: does the engine's part. It builds the main scene, runs frames at a fixed frame time
// and reads one command per line from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Invariant culture for every number parsed or printed, so "0.5" reads the same under any
    /// system locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Input ends at end of file. Each command is echoed with "&gt; ", run, followed by one frame,
    /// and then its log lines and screen changes are printed. After the last command the engine
    /// quits and whatever it logged while quitting is printed last.
    /// </summary>
    public static void Main()
    {
        MainScene.Open();
        // No frame runs between this snapshot and the flush, so the first flush reports the log
        // lines written while the scene opened.
        Dictionary<GameObject, (bool, string)> before = Screen();
        Flush(before);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo or a frame.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            before = Screen();
            // A failing command prints "! " and its message; the frame and flush still run and the
            // loop goes on.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
            Engine.Frame();
            Flush(before);
        }
        Engine.Quit();
        Print(Debug.lines);
        Debug.lines.Clear();
    }

    /// <summary>Runs one command; see README for the list.</summary>
    public static void Run(string line)
    {
        // Runs of spaces count as one separator. A missing argument throws, and Main reports it as
        // an error line.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait": Engine.Run(float.Parse(w[1], Inv)); break;
            case "tap": Tap(); break;
            case "key":
                KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                // The key is down for exactly one frame here and is up again for the frame Main
                // runs next.
                Input.SetKey(k, true); Engine.Frame(); Input.SetKey(k, false);
                break;
            case "drag": Drag(float.Parse(w[1], Inv), float.Parse(w[2], Inv)); break;
            case "slider":
                // The slider is found by the name of a public GUIManager field. Setting value goes
                // through Unity's Slider, which raises onValueChanged when the value changes.
                Slider s = (Slider)typeof(GUIManager).GetField(w[1]).GetValue(GUIManager.instance);
                s.value = float.Parse(w[2], Inv);
                break;
            case "show": Show(); break;
            default: Call(w); break;
        }
    }

    /// <summary>
    /// The Ended phase set last is delivered by the frame Main runs after the command.
    /// </summary>
    static void Tap()
    {
        Vector2 centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Input.SetTouch(TouchPhase.Began, centre); Engine.Frame();
        Input.SetTouch(TouchPhase.Ended, centre);
    }

    static void Drag(float dx, float dy)
    {
        Vector2 p = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Input.SetTouch(TouchPhase.Began, p); Engine.Frame();
        // There are ten Moved frames, each a tenth further along: "drag 100 0" moves to +10, +20 …
        // +100 pixels, and Ended at +100 comes on Main's frame.
        for (int i = 1; i <= 10; i++) { Input.SetTouch(TouchPhase.Moved, p + new Vector2(dx, dy) * (i / 10f)); Engine.Frame(); }
        Input.SetTouch(TouchPhase.Ended, p + new Vector2(dx, dy));
    }

    /// <summary>Type.Method [args]: the public (or message) method on the live component of that type.</summary>
    static void Call(string[] w)
    {
        // The last dot splits the type from the method, so a namespaced name such as A.B.Method
        // keeps A.B as the type.
        int dot = w[0].LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("unknown command: " + w[0]);
        string typeName = w[0].Substring(0, dot), method = w[0].Substring(dot + 1);
        // Types are looked up in GUIManager's assembly by short or full name; the first match
        // wins.
        Type type = typeof(GUIManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName)
            ?? throw new ArgumentException("no type " + typeName);
        UnityEngine.Object target = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no live " + typeName);
        // An overload is chosen only by its parameter count, which must equal the number of
        // arguments given.
        MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == w.Length - 1) ?? throw new ArgumentException("no method " + w[0]);
        // Because && binds tighter than ||, this refuses any non-public Purchaser method and any
        // method whose name starts with BuySuccess_. A script therefore cannot grant a purchase
        // the store did not deliver.
        if (type == typeof(Purchaser) && !m.IsPublic || method.StartsWith("BuySuccess_"))
            throw new ArgumentException(w[0] + ": only the store grants purchases");
        // Each word is converted to its parameter's type with the invariant culture; for example,
        // "3" for an int parameter becomes 3.
        object[] args = m.GetParameters().Select((p, i) => Convert.ChangeType(w[i + 1], p.ParameterType, Inv)).ToArray();
        object r;
        try { r = m.Invoke(target, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
        // A returned enumerator is started as a coroutine on the target, so it runs over the
        // following frames.
        if (r is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
    }

    static Transform UIRoot => GUIManager.instance != null ? GUIManager.instance.UI.transform : null;

    /// <summary>Every UI object with whether it is shown and its text.</summary>
    static Dictionary<GameObject, (bool, string)> Screen()
    {
        // Inactive objects are included, so an object hidden before and shown now is seen as a
        // change.
        Dictionary<GameObject, (bool, string)> s = new Dictionary<GameObject, (bool, string)>();
        if (UIRoot == null) return s;
        foreach (Transform t in UIRoot.GetComponentsInChildren<Transform>(true))
            s[t.gameObject] = (t.gameObject.activeInHierarchy, Value(t));
        return s;
    }

    /// <summary>What a text or a slider shows.</summary>
    static string Value(Transform t)
    {
        Slider slider = t.GetComponent<Slider>();
        // Text takes precedence over Slider. A slider shows at most two decimals: 0.333 gives
        // "0.33" and 1 gives "1". An object with neither gives null.
        return t.GetComponent<Text>()?.text ?? (slider != null ? slider.value.ToString("0.##", Inv) : null);
    }

    /// <summary>Prints the log lines and what changed on screen since before.</summary>
    static void Flush(Dictionary<GameObject, (bool shown, string text)> before)
    {
        Print(Debug.lines);
        Debug.lines.Clear();
        foreach (var kv in Screen())
        {
            GameObject g = kv.Key;
            // An object missing from before is compared with the default (not shown, no text), so
            // a newly made shown object prints as shown.
            before.TryGetValue(g, out var old);
            Transform parent = g.transform.parent;
            // When a parent's own shown state changed, its children are not printed, so toggling a
            // panel prints only the highest changed object.
            bool parentChanged = parent != null && before.TryGetValue(parent.gameObject, out var po) && po.shown != parent.gameObject.activeInHierarchy;
            if (old.shown != kv.Value.Item1 && !parentChanged) Console.WriteLine((kv.Value.Item1 ? "  + shown: " : "  - hidden: ") + Path(g));
            // Text changes are printed only for shown objects that have a text or slider value.
            if (kv.Value.Item1 && old.text != kv.Value.Item2 && kv.Value.Item2 != null)
                Console.WriteLine("  ~ " + g.name + ": \"" + kv.Value.Item2 + "\"");
        }
    }

    /// <summary>Prints log lines; a line repeated in a row is printed once with its count.</summary>
    static void Print(List<string> lines)
    {
        // Consecutive equal lines are grouped: a, a, a, b prints "a (x3)" and then "b".
        for (int i = 0; i < lines.Count;)
        {
            int n = 1;
            while (i + n < lines.Count && lines[i + n] == lines[i]) n++;
            Console.WriteLine("  | " + lines[i] + (n > 1 ? " (x" + n + ")" : ""));
            i += n;
        }
    }

    static string Path(GameObject g)
    {
        string p = g.name;
        // The path stops below the UI root, so it reads from the root's children down.
        for (Transform t = g.transform.parent; t != null && t != UIRoot; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    /// <summary>Prints the screen: the shown panels and the texts on them.</summary>
    static void Show()
    {
        if (UIRoot == null) { Console.WriteLine("  (no UI)"); return; }
        Console.WriteLine("  screen:");
        ShowUnder(UIRoot, 2);
    }

    static void ShowUnder(Transform t, int depth)
    {
        List<string> leaves = new List<string>();
        foreach (Transform c in t)
        {
            // Inactive children are left out, together with their subtrees.
            if (!c.gameObject.activeSelf) continue;
            string value = Value(c);
            if (value != null) Console.WriteLine(new string(' ', depth * 2) + c.name + ": \"" + value + "\"");
            else if (c.childCount > 0 && c.GetComponentsInChildren<Transform>().Length > 1)
            {
                // GetComponentsInChildren without true counts only active objects, so a child is
                // listed as a panel when at least one of its descendants is active. Other children
                // without a value are collected as leaves.
                Console.WriteLine(new string(' ', depth * 2) + "[" + c.name + "]");
                ShowUnder(c, depth + 1);
            }
            else leaves.Add(c.name);
        }
        // Leaves are printed together after the texts and panels at that depth, for example
        // "(Icon, Frame)".
        if (leaves.Count > 0) Console.WriteLine(new string(' ', depth * 2) + "(" + string.Join(", ", leaves) + ")");
    }
}
