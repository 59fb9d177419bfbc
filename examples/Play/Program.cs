/*
 * Runs the game from the console. It registers the scenes, loads the first build entry and runs
 * one frame. Then each input line is split into words and dispatched as a command until input
 * ends. Touches are given in world coordinates and mapped to the screen through the main camera.
 * press and set find an object by name and call a matching public method on its components by
 * reflection, converting the text argument to the parameter's type. show prints a summary read
 * from the live components of the active scene.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game: builds the scenes, loads the menu, then turns typed commands into touches,
/// button presses and frames until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Register must run before LoadScene(0), because index 0 only exists once the build list
        // is filled; Names[0] pairs with the Menu builder, so the game opens on the menu.
        Scenes.Register();
        SceneManager.LoadScene(0);
        // One frame runs before the prompt, so the first command is handled after that frame
        // rather than directly after the load request.
        Engine.Frame();
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ". Commands: touch X Y, release, tap X Y, wait S, press OBJECT METHOD [ARG], set OBJECT VALUE, show.");
        // ReadLine returns null only when input closes, so blank lines still reach Run, which
        // ignores them, and only the end of input stops the loop and reaches Quit.
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
        Engine.Quit();
    }
}

public static class Commands
{
    /// <summary>
    /// All numbers are parsed with the invariant culture, so a decimal point is always '.',
    /// whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Run(string line)
    {
        // RemoveEmptyEntries lets words be separated by several spaces; only the space character
        // separates words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Lines whose first word starts with '#' are skipped, as are empty lines.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // The when clauses check the word count, and a known command with the wrong count falls
        // through to default. For example, "touch 1" prints "Unknown command: touch 1".
        switch (words[0])
        {
            case "touch" when words.Length == 3:
                Touch(words[1], words[2]);
                break;
            // release has no count check, so any extra words after it are ignored.
            case "release":
                Input.EndTouch();
                break;
            case "tap" when words.Length == 3:
                // When Touch could not set a touch because there is no camera, no frame runs and
                // no release follows.
                if (!Touch(words[1], words[2])) break;
                // One frame with the finger down lets the game see the touch before it ends.
                Engine.Frame();
                Input.EndTouch();
                break;
            case "wait" when words.Length == 2:
                // The wait is in seconds and may be fractional, as in "wait 0.5".
                Engine.Step(float.Parse(words[1], Invariant));
                break;
            case "press" when words.Length >= 3:
                // Words after the method name are joined back with single spaces into one
                // argument, so "press Obj SetText hello world" passes "hello world". With no extra
                // word, only methods taking no parameter match.
                Press(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "set" when words.Length == 3:
                // set is press on a property setter: set_isOn when the object has a Toggle,
                // otherwise set_value, as on a Slider. When no object has that name, the Toggle
                // test is false and Press then reports the missing object.
                Press(words[1], "set_" + (GameObject.Find(words[1])?.GetComponent<Toggle>() ? "isOn" : "value"), words[2]);
                break;
            case "show":
                Show();
                break;
            default:
                // Trim drops only surrounding whitespace; inner spacing is echoed as typed.
                Console.WriteLine("Unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>A finger at a world point: down, or moving there when it is already down.</summary>
    static bool Touch(string x, string y)
    {
        Camera camera = Camera.main;
        // Without a main camera there is nothing to map world to screen points, so false tells tap
        // to skip its frame and release.
        if (camera == null)
        {
            Console.WriteLine("No camera to touch through");
            return false;
        }
        // The point has z 0, the plane the scenes are built on. WorldToScreenPoint gives the pixel
        // position the touch input takes, so commands do not depend on screen size or camera
        // position.
        Input.SetTouch(camera.WorldToScreenPoint(new Vector3(float.Parse(x, Invariant), float.Parse(y, Invariant))));
        return true;
    }

    /// <summary>What a wired button does: calls that public method on the object's components; what it throws is logged, as the engine does.</summary>
    static void Press(string objectName, string method, string arg)
    {
        // GameObject.Find matches by name; when several objects share a name, one of them is used.
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            Console.WriteLine("No object named " + objectName);
            return;
        }
        // called records whether any component accepted the call, for the message at the end.
        bool called = false;
        // break only leaves the candidate loop, so each component with a matching method gets one
        // call, and several components can each be called.
        foreach (Component component in go.GetComponents<Component>())
        {
            // Candidates are public instance methods with that name taking no parameter when there
            // is no argument, or exactly one when there is. arg != null is tested first, so
            // parameterless methods are never indexed. Because false sorts before true, string
            // overloads come last: for "press Obj SetValue 3", SetValue(int) is tried before
            // SetValue(string).
            var candidates = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))
                .OrderBy(m => arg != null && m.GetParameters()[0].ParameterType == typeof(string));
            foreach (MethodInfo m in candidates)
            {
                // The argument is converted again for each candidate. A null result, such as "abc"
                // for an int or a name no object has, skips to the next overload, so a string
                // overload catches text no other type could take.
                object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                if (args.Length == 1 && args[0] == null) continue;
                try
                {
                    // Invoke wraps whatever the method throws in TargetInvocationException. The
                    // call still counts as made, so no "No public method" message follows.
                    m.Invoke(component, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                called = true;
                break;
            }
        }
        // For example, "press Menu Open 2" with no match prints "No public method Open taking 2 on
        // Menu".
        if (!called) Console.WriteLine("No public method " + method + (arg == null ? "" : " taking " + arg) + " on " + objectName);
    }

    /// <summary>
    /// Returns the argument as the parameter type, or null when it cannot; Press reads null as a
    /// cue to try the next overload.
    /// </summary>
    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(int) && int.TryParse(arg, NumberStyles.Integer, Invariant, out int i)) return i;
        if (type == typeof(float) && float.TryParse(arg, NumberStyles.Float, Invariant, out float f)) return f;
        // bool.TryParse ignores case, so "True" and "false" both work.
        if (type == typeof(bool) && bool.TryParse(arg, out bool b)) return b;
        if (type.IsEnum && Enum.TryParse(type, arg, out object e)) return e;
        // Object and component parameters are looked up by object name. A missing object, or an
        // object without that component, gives null.
        if (type == typeof(GameObject)) return GameObject.Find(arg);
        if (typeof(Component).IsAssignableFrom(type)) return GameObject.Find(arg)?.GetComponent(type);
        return null;
    }

    /// <summary>
    /// Reads the AudioSource held under the given field name of the SoundManager and appends "
    /// (off)" when that source is disabled, which the menu's audio listeners do when a flag is
    /// false.
    /// </summary>
    static string Off(SoundManager sound, string source) => Inspector.Get<AudioSource>(sound, source).enabled ? "" : " (off)";

    /// <summary>The state a player would see.</summary>
    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // A panel counts as shown when its CanvasGroup alpha is above zero, matching how
        // Scenes.Panel hides groups with alpha 0.
        Console.WriteLine("panels shown: " + string.Join(", ", Object.FindObjectsOfType<CanvasGroup>().Where(g => g.alpha > 0).Select(g => g.name)));
        // The player is found through its GrabController, so the player and walker lines appear
        // only in scenes that have one, the settings.
        GameObject player = Object.FindObjectOfType<GrabController>()?.gameObject;
        if (player != null)
        {
            EvolutionSystem evolution = player.GetComponent<EvolutionSystem>();
            // The stage is left empty when CurrentStage is null; blood is rounded to a whole
            // number.
            Console.WriteLine("player: position " + (Vector2)player.transform.position + ", scale " + (Vector2)player.transform.localScale
                + ", stage " + evolution.CurrentStage?.Id + ", blood " + evolution.CurrentBloodLevel.ToString("0", Invariant)
                + (player.GetComponent<InfectionController>().IsInfected ? ", infected" : ", not infected"));
            Console.WriteLine("walkers: " + string.Join(", ", Object.FindObjectsOfType<Grabbable>().Select(g => g.name + " " + (Vector2)g.transform.position
                + (g is Animal a && a.IsInfected ? " infected" : "") + (g is Human h && h.IsProtected ? " protected" : ""))));
        }
        ShootComponent cannon = Object.FindObjectOfType<ShootComponent>();
        // localEulerAngles gives 0 to 360 degrees, so a barrel turned to -30 degrees prints angle
        // 330.
        if (cannon != null)
            Console.WriteLine("cannon: angle " + Inspector.Get<Transform>(cannon, "cannon").localEulerAngles.z.ToString("0", Invariant)
                + ", bullets " + Object.FindObjectsOfType<Bullet>().Length + ", started " + Controller<MinigameController>.Instance.IsGameStarted
                + ", finished " + Controller<MinigameController>.Instance.IsGameFinished);
        CenarioHUD scenarios = Object.FindObjectOfType<CenarioHUD>();
        if (scenarios != null)
            Console.WriteLine("settings shown: " + string.Join(", ", scenarios.GetComponentsInChildren<Image>().Where(i => i.color.a > 0).Select(i => i.name)));
        // TextMeshPro labels and legacy UI Text are listed together as name=text pairs.
        Console.WriteLine("texts: " + string.Join(", ", Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.name + "=" + t.text)
            .Concat(Object.FindObjectsOfType<Text>().Select(t => t.name + "=" + t.text))));
        Console.WriteLine("effects: " + string.Join(", ", Object.FindObjectsOfType<ParticleSystem>().Select(p => p.name + " " + (Vector2)p.transform.position))
            + "; time scale " + Time.timeScale);
        Console.WriteLine("score " + Scenes.GameState.Score + ", high score " + Scenes.GameState.HighScore);
        SoundManager sound = Object.FindObjectOfType<SoundManager>();
        // Volumes are printed only when a SoundManager exists; the quality level's name is always
        // printed.
        Console.WriteLine((sound != null ? "volumes: music " + sound.MusicVolume.ToString("0.00", Invariant) + Off(sound, "musicSource")
            + ", sfx " + sound.SfxVolume.ToString("0.00", Invariant) + Off(sound, "sfxSource") + "; " : "")
            + "quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
    }
}
