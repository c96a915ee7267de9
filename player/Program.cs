/*
 * Reads typed commands from standard input, one a line, and turns each into pointer presses, moves
 * and releases with frame steps between them. After each command it writes the lines gathered
 * through Engine.Print, then one state line. Main loads the scene, steps one frame and reports
 * before reading anything, then loops until "quit" or the end of input. Run picks the action from
 * the first word: tap, swipe and drop aim at the fixed Centre point, while click aims at a button
 * found through Scene.Buttons. The state line reads live script singletons, PlayerPrefs and the
 * watched names now on the screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands, one a line, as the Unity player would run it: after each
/// command it prints what the stand-ins printed, then one state line.
/// </summary>
public static class Program
{
    /// <summary>The panels and sky objects the state line reports when they are on screen.</summary>
    static readonly string[] Watched =
    {
        "StartScreen", "ShareFackBook", "ThemePrice", "Info2", "Info3", "Info4", "Items", "Pause", "Level", "ComboBar", "AimGuide",
        "SlowBanner", "ComboPopup", "ComboEffect", "PhaseTitle", "RecordTitle", "Ribbon", "FixedL", "FixedR", "MoneyMenu",
        "WastedMenu", "Fire", "Bomb", "countingMenu", "AirPlane", "Rocket", "UFO", "Lighting", "RainDrop", "Leaf", "Snowflake",
    };

    /// <summary>
    /// Read once when the class is initialised; on a 720 by 1280 screen it is (360, 640).
    /// </summary>
    static readonly Vector2 Centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

    public static void Main()
    {
        // The invariant culture makes State and Show print a dot as the decimal mark, and makes
        // int.Parse read the wait count the same way on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Load();
        Engine.Frame();
        Report();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            // A failing command prints its exception as an [error] line and the loop goes on, so
            // every non-blank command still yields a state line; "wait x" shows this through a
            // FormatException.
            try { Run(words); }
            catch (Exception e) { Engine.Print("[error] " + e.GetType().Name + ": " + e.Message); }
            Report();
        }
    }

    public static void Run(string[] words)
    {
        // A missing second word becomes the empty string, which no Btn call registers, so a bare
        // click prints "no button ".
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                Tap(Centre);
                break;
            case "click":
                Button button = Find(argument);
                if (button == null) Engine.Print("no button " + argument);
                else if (!Visible(button.gameObject)) Engine.Print(argument + " is not on the screen");
                else Tap(button.transform.position);
                break;
            case "swipe":
                // Only the exact word "left" swipes left; any other word, or none, swipes right.
                Swipe(argument == "left" ? -1 : 1);
                break;
            case "wait":
                Frames(words.Length > 1 ? int.Parse(argument) : 60);
                break;
            case "drop":
                Drop();
                break;
            case "show":
                Show(argument);
                break;
            default:
                Engine.Print("commands: tap, click NAME, swipe left|right, wait N, drop, show NAME, quit");
                break;
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static void Tap(Vector2 at)
    {
        // Press and release fall in separate frames, so code reading the pointer once a frame sees
        // it go down before it comes up; each tap costs two frames.
        Input.Press(at);
        Engine.Frame();
        Input.Release(at);
        Engine.Frame();
    }

    /// <summary>Drags 300 pixels sideways from the centre: press, two moves, release.</summary>
    public static void Swipe(int direction)
    {
        Input.Press(Centre);
        Engine.Frame();
        Input.Move(Centre + new Vector2(150 * direction, 0));
        Engine.Frame();
        Input.Move(Centre + new Vector2(300 * direction, 0));
        Engine.Frame();
        Input.Release(Centre + new Vector2(300 * direction, 0));
        Engine.Frame();
    }

    /// <summary>The named button that is shown, else the first of that name.</summary>
    public static Button Find(string name)
    {
        // Btn creates each list and adds a button to it in one step, so every list here has a
        // first entry for the fallback below.
        if (!Scene.Buttons.TryGetValue(name, out List<Button> buttons)) return null;
        return buttons.FirstOrDefault(b => Visible(b.gameObject)) ?? buttons[0];
    }

    /// <summary>Waits, at most 600 frames, until a tap would drop a house over the top of the stack, then taps.</summary>
    public static bool Drop()
    {
        // The check comes before each frame, so a drop that is already possible taps at once; the
        // Tap adds two more frames.
        for (int i = 0; i < 600; i++)
        {
            if (CanDrop())
            {
                Tap(Centre);
                return true;
            }
            Engine.Frame();
        }
        Engine.Print("no drop: the crane never hung over the stack with a drop allowed");
        return false;
    }

    static bool CanDrop()
    {
        Create create = Create.instance;
        if (!create.canTouch || !create.isCreate) return false;
        List<Transform> pool = create.housePool;
        if (pool.Count > 0)
        {
            // The last house must be at rest: not active and tilted less than 5 degrees either
            // way, so a z of 4 or 356 passes and 10 or 350 fails.
            Transform last = pool[pool.Count - 1];
            float z = last.localEulerAngles.z;
            if (last.GetComponent<Unit>().isActive || z >= 5 && z <= 355) return false;
        }
        // Screen.width / 2 is integer division; with a 720 screen and the camera at x 0, the
        // crane's x must lie strictly between -360 and 360.
        float craneX = CraneMove.instance.crane.anchoredPosition.x, cameraX = Camera.main.transform.position.x;
        if (craneX <= cameraX - Screen.width / 2 || craneX >= cameraX + Screen.width / 2) return false;
        // Any raycast hit at the centre, such as the full-screen StartScreen image, means the tap
        // would land on UI.
        List<RaycastResult> hits = new List<RaycastResult>();
        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = Centre }, hits);
        if (hits.Count > 0) return false;
        Transform top = pool.Count == 0 ? Scene.MainHouse : pool.OrderBy(h => h.position.y).Last();
        // HousePos is a canvas object, so its position is read as a screen point and projected
        // into the world. The drop needs a gap under 0.15 world units: 0.30 against a top at 0.20
        // passes.
        float houseX = Camera.main.ScreenToWorldPoint(create.HousePos.position).x;
        return Math.Abs(houseX - top.position.x) < 0.15f;
    }

    /// <summary>Active and on the screen: UI in screen pixels, the world through the camera.</summary>
    public static bool Visible(GameObject g)
    {
        if (!g.activeInHierarchy) return false;
        // Screen edges count as on the screen; only x and y are tested.
        Vector3 p = g.transform is RectTransform ? g.transform.position : Camera.main.WorldToScreenPoint(g.transform.position);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    public static List<string> Shown()
    {
        // A set holds the names, so several visible objects sharing a name count once, and the
        // result keeps the order of Watched.
        HashSet<string> on = new HashSet<string>();
        foreach (Transform t in Engine.All<Transform>())
            if (Visible(t.gameObject)) on.Add(t.name);
        return Watched.Where(on.Contains).ToList();
    }

    public static string State()
    {
        ThemeManage theme = ThemeManage.instance;
        string unlocked = "1" + (theme.Unlock2 ? ",2" : "") + (theme.Unlock3 ? ",3" : "") + (theme.Unlock4 ? ",4" : "");
        // best comes from the PlayerPrefs key "Level". combo keeps at most two decimals, and the
        // crane x is rounded to a whole number.
        return $"frame {Time.frameCount} level {Score.instance.Level} best {PlayerPrefs.GetInt("Level")} money {Score.instance.Money} " +
               $"houses {Create.instance.housePool.Count} combo {Score.instance.comboNum:0.##} crane {CraneMove.instance.crane.anchoredPosition.x:0} " +
               $"theme {theme.num} unlocked {unlocked} shown {string.Join(",", Shown())}";
    }

    static void Report()
    {
        foreach (string line in Engine.TakePrinted()) Console.WriteLine(line);
        Console.WriteLine(State());
    }

    static void Show(string name)
    {
        GameObject g = Engine.Find(name);
        if (g == null)
        {
            Engine.Print("no object " + name);
            return;
        }
        Vector3 p = g.transform.position;
        string line = $"{name} {(g.activeInHierarchy ? "shown" : "hidden")} at ({p.x:0.##}, {p.y:0.##})";
        if (g.GetComponent<Text>() is Text text) line += $" text '{text.text}'";
        if (g.GetComponent<Image>() is Image image) line += $" sprite {image.sprite?.name} fill {image.fillAmount:0.###} colour {image.color}";
        else if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) line += $" colour {sprite.color}";
        if (g.GetComponent<Button>() is Button button) line += button.enabled ? " enabled" : " disabled";
        Engine.Print(line);
    }
}
