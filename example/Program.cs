/*
 * Drives the game without a screen from a script read on standard input. It registers the scenes,
 * boots the first one and runs one simulated second. Then each line that is neither blank nor
 * starting with # becomes one command, and a report follows. A command turns into simulated input
 * (a reflected method call, a button's onClick, the Escape key, drag events or an application
 * message) followed by frames of the engine loop. Print reports the scene, the open menus and the
 * level page, plus only the labels and loupe position that changed since the last report, and then
 * empties the engine's event list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The host's part: loads the first scene, runs the frames and passes on the player's input, one
/// line each from standard input, then prints what the player would see and hear.
/// </summary>
public static class Program
{
    /// <summary>
    /// The last text printed for each Text component, so Print lists only labels that are new or
    /// whose text changed; entries are never removed.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    /// <summary>
    /// The last loupe line printed, null until the first report that finds a loupe.
    /// </summary>
    static string loupeShown;

    public static void Main()
    {
        Scenes.Register();
        Engine.Boot();
        Engine.Run(1);
        Print("start");
        string line;
        // Input ends at end of stream, or earlier once Application.Quit has set quitRequested (the
        // quit command does this).
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            // Only the errors of a bad script line are caught: an unknown command or a lookup that
            // fails (ArgumentException), a missing word (IndexOutOfRangeException) or a number or
            // argument that does not parse (FormatException); any other exception ends the
            // program.
            try
            {
                Do(line.Trim().Split(' '));
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("?? " + line + ": " + e.Message);
                // A rejected line gets no report, so changes stay queued for the next printed one.
                continue;
            }
            Print(line.Trim());
        }
        // Once input stops, the active behaviours get OnApplicationQuit and one last report shows
        // its effect.
        Engine.Send("OnApplicationQuit");
        Print("app closed");
    }

    static void Do(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "press":
                Press(string.Join(" ", words.Skip(1)));
                break;
            case "back":
                // The key sits in Engine.keysDown only until the end of the next frame, so the
                // Run(0.1f) below is what lets scripts see it in Update.
                Engine.PressKey(KeyCode.Escape);
                break;
            case "swipe":
                Swipe(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "wait":
                // Returns instead of breaking, so a wait adds no extra 0.1 s.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "pause":
            case "resume":
                // pause sends OnApplicationPause(true) and resume sends OnApplicationPause(false).
                Engine.Send("OnApplicationPause", words[0] == "pause");
                break;
            case "quit":
                Application.Quit();
                return;
            default:
                throw new ArgumentException("commands: click Type.Method [argument], press path/of/button, back, swipe N, wait N, pause, resume, quit");
        }
        // Lets the command settle: Run(0.1f) loops while t < 0.09 in 0.02 steps (t = 0, 0.02,
        // 0.04, 0.06, 0.08), which is 5 frames, and the half-frame margin absorbs float error.
        Engine.Run(0.1f);
    }

    // As a button's onClick calls a component's public method, with the argument set on the button.
    static void Click(string target, string argument)
    {
        string[] parts = target.Split('.');
        // Inactive objects are searched too, but active ones sort first, so an active instance
        // wins when several share the short type name.
        var component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true).OrderBy(c => !c.gameObject.activeInHierarchy)
            .FirstOrDefault(c => c.GetType().Name == parts[0]) ?? throw new ArgumentException("no " + parts[0] + " in the scene");
        // The method is matched by name and parameter count: none without an argument, one with
        // it. The first match wins among overloads.
        var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1))
            ?? throw new ArgumentException(parts[0] + " has no public " + parts[1]);
        // The text is converted to the parameter's type with invariant culture, so "click T.M 3"
        // passes the int 3 to M(int).
        object[] args = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            method.Invoke(component, args);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            // An exception from the invoked method is logged as an event, as Unity logs a script's
            // error, and the report still prints.
            Engine.Report(target, e.InnerException);
        }
    }

    // A tap on a button shown on screen, named by its path, runs what its onClick holds.
    static void Press(string path)
    {
        // The path is the full hierarchy from the root, as PathOf builds it, for example
        // Canvas/settings/language button; only active, interactable buttons match.
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => PathOf(b.transform) == path && b.interactable)
            ?? throw new ArgumentException("no button " + path + " is shown");
        button.onClick.Invoke();
    }

    // The drag events an EventSystem sends while the finger moves the level pages, over five frames.
    static void Swipe(float distance)
    {
        var snap = UnityEngine.Object.FindObjectOfType<HorizontalScrollSnap>() ?? throw new ArgumentException("the level pages are not shown");
        var drag = new PointerEventData();
        var scroll = snap.GetComponent<ScrollRect>();
        // The ScrollRect and the snap each get their begin and end events, and the snap gets
        // OnDrag on every step.
        scroll.OnBeginDrag(drag);
        for (int i = 0; i < 5; i++)
        {
            snap.OnDrag(drag);
            // The container moves distance/5 per frame; swipe -20 moves it by -4 five times, which
            // is two PageWidths toward higher page numbers.
            snap.ScreensContainer.localPosition += new Vector3(distance / 5, 0);
            Engine.Frame();
        }
        snap.OnEndDrag(drag);
        scroll.OnEndDrag(drag);
    }

    /// <summary>
    /// Joins names from the root down with "/", recursing through parents.
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

    static void Print(string after)
    {
        Console.WriteLine("== " + after);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        var menus = UnityEngine.Object.FindObjectsOfType<Menu>().Select(m => m.gameObject.name).ToArray();
        if (menus.Length > 0) Console.WriteLine("open: " + string.Join(", ", menus));
        var snap = UnityEngine.Object.FindObjectOfType<HorizontalScrollSnap>();
        if (snap != null)
        {
            // Only the arrow objects that are active themselves are named.
            var arrows = new[] { snap.leftButton, snap.rightButton }.Where(a => a.activeSelf).Select(a => a.name).ToArray();
            // The page number is the rounded -x / PageWidth: a container at x = -20 gives page 2,
            // at x = -14 page 1.
            Console.WriteLine("level pages: page " + (int)Math.Round(-snap.ScreensContainer.localPosition.x / Scenes.PageWidth) + " shown"
                + (arrows.Length > 0 ? ", " + string.Join(", ", arrows) : ""));
        }
        var loupe = UnityEngine.Object.FindObjectOfType<LoupeController>();
        if (loupe != null)
        {
            Vector2 glass = loupe.loupe.GetComponent<RectTransform>().anchoredPosition;
            string at = "loupe: at " + (int)Math.Round(glass.x) + ", " + (int)Math.Round(glass.y);
            // The loupe line prints only when the rounded position differs from the one printed
            // last.
            if (at != loupeShown) Console.WriteLine(loupeShown = at);
        }
        var controller = UnityEngine.Object.FindObjectOfType<GameControllerMenu>();
        if (controller != null && controller.wifiIcon.activeInHierarchy) Console.WriteLine("no internet: the Wi-Fi icon is shown");
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (shown.TryGetValue(text, out string before) && before == text.text) continue;
            shown[text] = text.text;
            // The font is named only when it is set and differs from FontManager's default, for
            // example " (thai font)".
            string font = text.font == null || text.font == FontManager.Instance.defaultFont ? "" : " (" + text.font.name + ")";
            // Newlines are escaped, so every label stays on one output line.
            Console.WriteLine("  " + PathOf(text.transform) + ": \"" + text.text.Replace("\n", "\\n") + "\"" + font);
        }
        foreach (var e in Engine.events) Console.WriteLine(e);
        // Events are shown once and then discarded.
        Engine.events.Clear();
    }
}
