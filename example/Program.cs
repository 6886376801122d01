// The start: a console host that plays the engine's part. It loads the MainMenu scene, runs the
// frames and reads one typed command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Reads commands from standard input and drives the engine by hand, so every frame that runs is
/// one this class asks for.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Registration comes before the first load so that the MainMenu name is known when LoadNow
        // is called.
        Scenes.Register();
        Engine.LoadNow("MainMenu");
        Engine.Frame();
        string line;
        // The loop stops at end of input, where ReadLine returns null, or when Run returns false
        // on quit; the && keeps Run from ever seeing null.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    // Runs one command; false on quit. A tap, key or trigger takes one frame.
    public static bool Run(string line)
    {
        // A double-quoted run becomes one word without its quotes; other words split on
        // whitespace. Example: send "Main Menu" SetActive true gives send, Main Menu, SetActive
        // and true.
        string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // A blank line runs no command and no frame.
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "send":
                GameObject target = Engine.Find(words[1]);
                // The optional fourth word is typed by Parse; without it the message goes out with
                // a null argument.
                object arg = words.Length > 3 ? Parse(words[3]) : null;
                // A missing object is only logged and the frame still runs. SetActive is called
                // directly and needs true or false as the fourth word for the bool cast.
                if (target == null) Debug.LogError("no object at " + words[1]);
                else if (words[2] == "SetActive") target.SetActive((bool)arg);
                else target.SendMessage(words[2], arg);
                Engine.Frame();
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so the name must match a KeyCode member
                // exactly.
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                break;
            case "wait":
                // The invariant culture makes the dot the decimal separator on any locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "trigger":
                GameObject zone = Engine.Find(words[1]), other = Engine.Find(words[2]);
                if (zone == null || other == null) Debug.LogError("no object at " + (zone == null ? words[1] : words[2]));
                else zone.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                Engine.Frame();
                break;
            case "screen":
                // screen and prefs only print and run no frame.
                Console.Write(Engine.ScreenText());
                break;
            case "prefs":
                Console.WriteLine(PlayerPrefs.Dump());
                break;
            case "quit":
                return false;
            default:
                Debug.LogError("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static object Parse(string word)
    {
        // The order is int, then float, then bool, then the word itself: 3 gives int 3, 2.5 a
        // float, True a bool (bool.TryParse ignores case), and anything else a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(word, out bool b)) return b;
        return word;
    }
}
