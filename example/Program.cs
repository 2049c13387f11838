/*
 * Registers both scene builders in Host.Scenes, then loads a scene by name through SceneManager.
 * It then runs a text loop: each input line is split into words, Run carries out the command, any
 * error is printed, and the screen is printed again. The loop ends at the end of input, on quit,
 * or once Host.QuitRequested is set.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part as host. It loads a scene from the build list, then reads commands,
/// one a line, and prints the screen after each; the log goes to standard error.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        Host.Scenes["Main"] = MainScene.Build;
        Host.Scenes["Level1"] = Level1Scene.Build;
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Main");
        PrintScreen();

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces are harmless, and a blank line yields
            // no words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            string error = Run(words);
            if (error != null) Console.WriteLine("error: " + error);
            PrintScreen();
        }
    }

    static string Run(string[] words)
    {
        string name = words.Length > 1 ? words[1] : "";
        float number = 0;
        // The last word is read as a number with the invariant culture, so "0.5" parses the same
        // under any locale. For "wait 2", both name and number come from "2".
        bool hasNumber = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        KeyCode key;
        switch (words[0])
        {
            case "wait":
                if (!hasNumber) return "wait takes seconds";
                // Seconds become whole frames by rounding number / Host.Frame, so a wait shorter
                // than half a frame steps nothing; a quit request stops the stepping early.
                for (int frame = (int)Math.Round(number / Host.Frame); frame > 0 && !Host.QuitRequested; frame--) Host.Step();
                return null;
            case "click":
                // The first component of that type with that name wins. Types keep names apart, so
                // "click SFX" reaches the main-menu button and "toggle SFX" reaches the settings
                // toggle.
                Button button = Find<Button>(name);
                if (button == null) return NotOnScreen("Button", name);
                Guard(() => button.onClick.Invoke());
                return null;
            case "slide":
                Slider slider = Find<Slider>(name);
                if (slider == null) return NotOnScreen("Slider", name);
                // The slider is looked up before the value is checked, so a missing slider is
                // reported first. A changed value fires the slider's listeners inside Guard.
                if (words.Length < 3 || !hasNumber) return "slide takes a name and a value";
                Guard(() => slider.value = number);
                return null;
            case "toggle":
                Toggle toggle = Find<Toggle>(name);
                if (toggle == null) return NotOnScreen("Toggle", name);
                Guard(() => toggle.isOn = !toggle.isOn);
                return null;
            case "key":
            case "down":
            case "up":
                // Enum names are matched as written, for example Space. "key" presses, steps,
                // releases and steps again; "down" only presses and steps; "up" only releases and
                // steps.
                if (!Enum.TryParse(name, out key)) return "no key '" + name + "'";
                if (words[0] != "up") Host.Press(key);
                if (words[0] == "key") Host.Step();
                if (words[0] != "down") Host.Release(key);
                Host.Step();
                return null;
            default:
                return "unknown command '" + words[0] + "'";
        }
    }

    static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    static string NotOnScreen(string kind, string name) { return "no " + kind + " '" + name + "' on screen"; }

    // A script's exception is logged and the game goes on, as in Unity.
    static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Host.LogException(e);
        }
    }

    static void PrintScreen()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.00}", Time.time));
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string line = Describe(c);
            if (line != null) Console.WriteLine("  " + line);
        }
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Text text: return "Text " + c.name + ": " + text.text;
            case Button _: return "Button " + c.name;
            case Slider slider: return "Slider " + c.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture);
            case Toggle toggle: return "Toggle " + c.name + ": " + (toggle.isOn ? "on" : "off");
            case Image image: return "Image " + c.name + ": " + image.sprite?.name;
            case Camera _: return "Camera " + c.name + " at " + (Vector2)c.transform.position;
            case SpriteRenderer sprite:
                // The colour is printed only when a channel is below 1, so white prints nothing
                // and (1, 0, 0) prints. The box suffix appears only when the object has a
                // BoxCollider2D.
                Color color = sprite.material.color;
                BoxCollider2D box = c.GetComponent<BoxCollider2D>();
                return "Sprite " + c.name + ": " + sprite.sprite?.name + " at " + (Vector2)c.transform.position
                    + (color.r < 1 || color.g < 1 || color.b < 1 ? " colour " + color : "")
                    + (box == null ? "" : box.enabled ? " box on" : " box off");
            default: return null;
        }
    }
}
