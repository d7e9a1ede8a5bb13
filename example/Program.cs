// The start: a console program doing the Unity host's part (builds each scene's objects, runs frames, delivers input).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs the steps. An ArgumentException, which Runner throws for unknown steps or names, prints
    /// its message and exits with 1; other exceptions propagate.
    /// </summary>
    public static int Main(string[] args)
    {
        try
        {
            Runner.Run(args);
            return 0;
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }
}

/// <summary>
/// Loads a scene, runs one frame, then each step, then prints the scene.
/// </summary>
public static class Runner
{
    /// <summary>
    /// One frame is 1/30 s. The load and every step except wait, sleep and show advance time by it.
    /// </summary>
    const float Frame = 1f / 30;

    public static void Run(params string[] args)
    {
        // Host state is reset before scenes register; then one scene loads and one frame runs
        // before any step.
        Host.Reset();
        Scenes.Register();
        // The first argument is a scene name unless it has a colon or is tap or show. So ["1",
        // "click:Start"] loads scene 1, while ["click:PlayButton"] loads Cover and runs the step.
        int first = args.Length > 0 && !args[0].Contains(":") && args[0] != "tap" && args[0] != "show" ? 1 : 0;
        Host.LoadScene(first == 1 ? args[0] : "Cover");
        Host.Step(Frame);
        foreach (string step in args.Skip(first))
        {
            Do(step);
        }
        Show();
    }

    static void Do(string step)
    {
        // Splits at the first colon, then at the first equals sign. "toggle:Sound=on" gives verb
        // toggle, left Sound and right on; with no equals sign, right is null.
        int colon = step.IndexOf(':');
        string verb = colon < 0 ? step : step.Substring(0, colon);
        string arg = colon < 0 ? "" : step.Substring(colon + 1);
        string left = arg.Split('=')[0];
        string right = arg.Contains("=") ? arg.Substring(arg.IndexOf('=') + 1) : null;
        switch (verb)
        {
            case "wait":
                // wait, sleep and show return early, so they skip the closing frame step.
                Host.Run(Num(arg));
                return;
            case "sleep":
                // sleep paces in real time. After every 33 ms of sleep it steps the host by the
                // time measured since the last step, until the elapsed time reaches the argument.
                var clock = Stopwatch.StartNew();
                double last = 0;
                while (clock.Elapsed.TotalSeconds < Num(arg))
                {
                    Thread.Sleep(33);
                    double now = clock.Elapsed.TotalSeconds;
                    Host.Step((float)(now - last));
                    last = now;
                }
                return;
            case "show":
                Show();
                return;
            case "tap":
                Host.MouseButton0Down = true;
                break;
            case "click":
                // Sends pointer down then up to any handlers, then needs a Button; a missing one
                // throws only after those events have gone out. onClick runs only if the button is
                // enabled and drawn.
                GameObject target = Find(arg);
                Pointer(target, (IPointerDownHandler h, PointerEventData e) => h.OnPointerDown(e));
                Pointer(target, (IPointerUpHandler h, PointerEventData e) => h.OnPointerUp(e));
                Button button = target.GetComponent<Button>();
                if (button == null)
                {
                    throw new ArgumentException("No Button on " + arg);
                }
                if (button.enabled && Drawn(target))
                {
                    button.onClick.Invoke();
                }
                break;
            case "toggle":
                Toggle toggle = Find(left).GetComponent<Toggle>();
                if (toggle == null)
                {
                    throw new ArgumentException("No Toggle on " + left);
                }
                // Only "on" turns the toggle on; any other text turns it off.
                toggle.isOn = right == "on";
                break;
            case "call":
                // "call:Canvas/Garage.Name=3" splits at the last dot into object Canvas/Garage,
                // message Name and argument 3, which is parsed by Value.
                int dot = left.LastIndexOf('.');
                Find(left.Substring(0, dot)).SendMessage(left.Substring(dot + 1), Value(right));
                break;
            case "enter":
            case "exit":
                // Both objects are found by name; the flag is true for enter.
                Host.Trigger(Find(left), Find(right), verb == "enter");
                break;
            case "hit":
                // In "hit:Self=Other@x,y,z" the numbers are the relative velocity. The one contact
                // lies at Other's position, with its normal pointing from there toward Self.
                string[] parts = right.Split('@');
                GameObject self = Find(left), other = Find(parts[0]);
                float[] v = parts[1].Split(',').Select(Num).ToArray();
                Vector3 point = other.transform.position;
                Host.Collide(self, new Collision
                {
                    gameObject = other,
                    relativeVelocity = new Vector3(v[0], v[1], v[2]),
                    contacts = new[] { new ContactPoint { point = point, normal = (self.transform.position - point).normalized } }
                });
                break;
            case "press":
                Pointer(Find(arg), (IPointerDownHandler h, PointerEventData e) => h.OnPointerDown(e));
                break;
            case "release":
                Pointer(Find(arg), (IPointerUpHandler h, PointerEventData e) => h.OnPointerUp(e));
                break;
            case "drag":
                float[] d = right.Split(',').Select(Num).ToArray();
                GameObject dragged = Find(left);
                // For "drag:Name=dx,dy", one data object goes to OnDrag with dragging set, then to
                // OnEndDrag with it cleared. The lambdas ignore the fresh event that Pointer
                // passes.
                var data = new PointerEventData { delta = new Vector2(d[0], d[1]), dragging = true };
                Pointer(dragged, (IDragHandler h, PointerEventData e) => h.OnDrag(data));
                data.dragging = false;
                Pointer(dragged, (IEndDragHandler h, PointerEventData e) => h.OnEndDrag(data));
                break;
            case "ads":
                SDKManager.rewardAdReady = arg == "on";
                break;
            case "mode":
                // "free" gives FreeMode1 and anything else gives LevelMode. schoolBus is set only
                // for "school", which thus means level mode with the school bus flag.
                ModeInfo.GetSington().mode = arg == "free" ? ModeTypes.FreeMode1 : ModeTypes.LevelMode;
                ModeInfo.GetSington().schoolBus = arg == "school";
                break;
            case "load":
                Application.LoadLevel(arg);
                break;
            default:
                throw new ArgumentException("Unknown step: " + step);
        }
        Host.Step(Frame);
    }

    static float Num(string s)
    {
        // Invariant culture keeps "0.5" parsing the same on any locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Value(string s)
    {
        // Tries null, int, float, bool, an object path, then the string itself. "3" gives int 3,
        // "2.5" gives float 2.5, "true" gives a bool, and an unknown name stays a string. Int is
        // tried before float so whole numbers stay ints.
        if (s == null)
        {
            return null;
        }
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
        {
            return i;
        }
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        if (bool.TryParse(s, out bool b))
        {
            return b;
        }
        try
        {
            return Find(s);
        }
        catch (ArgumentException)
        {
            return s;
        }
    }

    static void Pointer<T>(GameObject target, Action<T, PointerEventData> send)
    {
        // Nothing is sent to an object that is not drawn; each component of type T gets its own
        // new event data.
        if (!Drawn(target))
        {
            return;
        }
        foreach (T handler in target.GetComponents<T>())
        {
            send(handler, new PointerEventData());
        }
    }

    /// <summary>
    /// The active object whose path ends with the given name or path ("Panel/Ok"); one that is drawn goes first.
    /// </summary>
    public static GameObject Find(string path)
    {
        GameObject hidden = null;
        foreach (GameObject root in Host.Roots)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                // Prefixing both sides with a slash matches whole names only, so "Ok" matches
                // Dialog/Ok but not Dialog/BigOk. The first drawn match wins; otherwise the first
                // hidden match is kept.
                if (("/" + Path(t)).EndsWith("/" + path))
                {
                    if (Drawn(t.gameObject))
                    {
                        return t.gameObject;
                    }
                    hidden = hidden ?? t.gameObject;
                }
            }
        }
        return hidden ?? throw new ArgumentException("No active object named " + path);
    }

    /// <summary>
    /// Whether no scale on the way to the root has a zero component, as the event system sends pointer events only to what is drawn.
    /// </summary>
    static bool Drawn(GameObject target)
    {
        // Walks from the object up to its root. A zero on any axis of any scale on the way, such
        // as a parent at (1, 0, 1), makes it not drawn.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0 || t.localScale.y == 0 || t.localScale.z == 0)
            {
                return false;
            }
        }
        return true;
    }

    static string Path(Transform t)
    {
        // Builds the path from the root down, such as Canvas/Pause/Retry.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    public static void Show()
    {
        // Prints the scene name with the time to two decimals and the time scale. Then it prints
        // each root's tree, the user data's properties except Key, and PlayerPrefs sorted in
        // ordinal key order so the output is stable.
        Console.WriteLine("== scene " + Application.loadedLevelName + " (time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ", timeScale " + Time.timeScale + ")");
        foreach (GameObject root in Host.Roots)
        {
            Print(root.transform, "");
        }
        Console.WriteLine("== user data");
        var user = Main.Sington().GetUserData();
        Console.WriteLine("  " + string.Join(" ", user.GetType().GetProperties().Where(p => p.Name != "Key").Select(p => p.Name + "=" + p.GetValue(user))));
        Console.WriteLine("== PlayerPrefs");
        Console.WriteLine("  " + string.Join(" ", Host.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value)));
    }

    static void Print(Transform t, string indent)
    {
        // An inactive object is skipped along with its whole subtree, since the return comes
        // before the loop over children.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        var line = new List<string> { indent + t.name };
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Text text)
            {
                // Newlines are escaped so each object stays on one output line.
                line.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
            }
            if (c is Toggle toggle)
            {
                line.Add("toggle=" + (toggle.isOn ? "on" : "off"));
            }
            // An override sprite wins over the sprite, and a disabled Image prints none.
            if (c is Image image && image.enabled && (image.overrideSprite ?? image.sprite) != null)
            {
                line.Add("sprite=" + (image.overrideSprite ?? image.sprite).name);
            }
            if (c is MeshFilter filter && filter.sharedMesh != null)
            {
                // The triangle index count divided by 3 gives the triangle count, so the bus
                // body's 12 indices print as 4.
                line.Add("mesh=" + filter.sharedMesh.vertices.Length + " vertices, " + filter.sharedMesh.triangles.Length / 3 + " triangles");
            }
        }
        // Scale is printed only when it differs from (1, 1, 1).
        if (t.localScale != Vector3.one)
        {
            line.Add("scale=" + t.localScale);
        }
        Console.WriteLine(string.Join(" ", line));
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), indent + "  ");
        }
    }
}
