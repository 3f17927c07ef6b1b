/*
 * Runs a level from the console and reports its state after each command. Main starts the level
 * named by the first argument, Level1 by default, then passes each input line to Run until end of
 * input or a line that is quit once trimmed. Begin resets time, physics and log before loading the
 * scene. The static constructor's sceneLoaded handler counts loads and hands the name to
 * Levels.Layout. Run turns words into the player's input callbacks with a made-up CallbackContext,
 * into volume setters, into frame steps or into Show, and most of its paths end with Report, which
 * drains the shared log so each line prints once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/*
 * The start: does the host's part. Lays out a level, binds typed commands to the input handlers as the scene's PlayerInput does, steps frames and prints what happened.
 *
 */

public static class Game
{
    // Use to know when a command changed the level
    static int loads;

    /// <summary>
    /// Level.Load raises sceneLoaded after clearing the old objects and before waking any, so
    /// objects made during Layout still get Awake and Start; loads also rises when a wait reaches a
    /// pending load.
    /// </summary>
    static Game()
    {
        SceneManager.sceneLoaded += name =>
        {
            loads++;
            Levels.Layout(name);
        };
    }

    public static void Main(string[] args)
    {
        try
        {
            // An ArgumentException from the first load prints its message and exits with code 1
            // before any command is read.
            Console.Write(Begin(args.Length > 0 ? args[0] : "Level1"));
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
            Environment.Exit(1);
        }
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Run(line));
        }
    }

    // Use to start the named level afresh
    public static string Begin(string level)
    {
        // Reset comes first so the new level wakes with time 0, time scale 1, no ignored layer
        // pairs, Random reseeded with 1 and an empty log.
        Level.Reset();
        SceneManager.LoadScene(level);
        return Objects() + Report();
    }

    // Use to carry out one typed command and tell what happened
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int before = loads;
        // Looked up again for each command because a load replaces every object; the dictionaries
        // below read player and audio, so both must exist, while text and pause may be missing.
        PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>(true);
        TextManager text = UnityEngine.Object.FindObjectOfType<TextManager>(true);
        Pausescreen pause = UnityEngine.Object.FindObjectOfType<Pausescreen>(true);
        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>(true);
        Dictionary<string, Action<InputAction.CallbackContext>> actions = new Dictionary<string, Action<InputAction.CallbackContext>>
        {
            ["move"] = player.Move, ["jump"] = player.Jump, ["dash"] = player.Dash, ["attack"] = player.Attack, ["interact"] = player.Interact,
            ["right"] = player.SwitchStateRight, ["left"] = player.SwitchStateLeft, ["primary"] = player.UsePrimaryAbility, ["secondary"] = player.UseSecondaryAbility,
            ["next"] = context => text?.ForwardText(context), ["pause"] = context => pause?.Pause(context)
        };
        Dictionary<string, Action<float>> volumes = new Dictionary<string, Action<float>>
        {
            ["master"] = audio.UpdateMasterVolume, ["music"] = audio.UpdateMusicVolume, ["sound"] = audio.UpdateSoundVolume
        };
        string word = words.Length > 0 ? words[0] : "";
        // Numbers follow the command word, or the channel for volume, and words that do not parse
        // become NaN: move 1 -0.5 gives [1, -0.5], volume music 0.8 gives [0.8].
        float[] numbers = words.Skip(word == "volume" ? 2 : 1).Select(entry => float.TryParse(entry, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN).ToArray();
        if ((word == "move" || word == "wait" || word == "volume") && numbers.Any(float.IsNaN))
        {
            return "Not a number: " + line + "\n";
        }
        // Only jump and secondary accept up, which sends Canceled as a released key does; the NaN
        // that up made above is not checked for these words.
        bool up = words.Length == 2 && words[1] == "up" && (word == "jump" || word == "secondary");
        // move needs exactly two numbers, and other action words take nothing or just up, so move
        // 1 and next up are not understood.
        if (word == "move" && numbers.Length == 2 || actions.ContainsKey(word) && word != "move" && (words.Length == 1 || up))
        {
            // The PlayerInput is on the player: it hands on nothing while the player is inactive
            if (player.gameObject.activeInHierarchy)
            {
                Handle(() => actions[word](new InputAction.CallbackContext(up ? InputActionPhase.Canceled : InputActionPhase.Performed, numbers.Length == 2 ? new Vector2(numbers[0], numbers[1]) : default)));
            }
        }
        else if (word == "volume" && words.Length == 3 && volumes.ContainsKey(words[1]))
        {
            Handle(() => volumes[words[1]](numbers[0]));
        }
        else if (word == "wait" && numbers.Length == 1 && numbers[0] >= 0 && numbers[0] == (int)numbers[0])
        {
            // Only a whole, non-negative count passes, so wait 2.5 is not understood; at time
            // scale 1, wait 50 is one second of game time.
            for (int i = 0; i < numbers[0]; i++)
            {
                Level.Step();
            }
        }
        else if (word == "show" && words.Length >= 2)
        {
            // Rejoining with single spaces lets names with spaces through, as in show Pickup
            // counter.
            return Show(string.Join(" ", words.Skip(1))) + Report();
        }
        else
        {
            return "Not understood: " + line + "\n";
        }
        // loads differs when the command led to a level load, such as a wait reaching a pending
        // LoadScene; the new objects are then listed before the report.
        return (loads != before ? Objects() : "") + Report();
    }

    // Use to report an exception from an input callback, as the Unity player logs it
    static void Handle(Action call)
    {
        // Level.Error adds the exception's type and message to the log, so it appears in this
        // command's report and the command still completes.
        try
        {
            call();
        }
        catch (Exception e)
        {
            Level.Error(e);
        }
    }

    // Use to tell the player's state and the log since the last report
    static string Report()
    {
        PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>(true);
        PlayerData data = player.playerData;
        // Needs an object named Pickup counter with a TextMeshProUGUI; Find takes the first of
        // that name in creation order.
        string pickups = Level.objects.Find(obj => obj.name == "Pickup counter").GetComponent<TextMeshProUGUI>().text;
        // Positions drop z; the colour is the state's class name minus ColorState, so a
        // BlueColorState prints Blue; active is activeSelf.
        string report = $"player {(Vector2)player.transform.position} velocity {player.rb.velocity} health {data.currHealth:F2} air {data.currOxygen:F2} colour {data.currentState.GetType().Name.Replace("ColorState", "")} pickups {pickups} active {player.gameObject.activeSelf}\n";
        report += string.Concat(Level.log.Select(entry => "  " + entry + "\n"));
        Level.log.Clear();
        return report;
    }

    static string Objects()
    {
        return string.Concat(Level.objects.Where(obj => obj.transform.parent == null).Select(obj => $"{obj.name} {(Vector2)obj.transform.position}\n"));
    }

    // Use to show an object's state and its behaviours' public fields
    static string Show(string name)
    {
        // Level.objects includes children and inactive objects, so any of them can be shown; among
        // equal names the first made wins.
        GameObject obj = Level.objects.Find(found => found.name == name);
        if (obj == null)
        {
            return "No object is named " + name + "\n";
        }
        string shown = $"{name} active {obj.activeSelf} at {(Vector2)obj.transform.position}\n";
        foreach (Behaviour behaviour in obj.GetComponents<Behaviour>())
        {
            // Only public fields and index-free properties declared on the behaviour's own class
            // are listed, so inherited ones such as enabled are not repeated; methods and events
            // get a null name and are dropped, and lists print as [a, b].
            IEnumerable<string> fields = behaviour.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Select(member => member is FieldInfo field ? (member.Name, field.GetValue(behaviour)) : member is PropertyInfo property && property.GetIndexParameters().Length == 0 ? (member.Name, property.GetValue(behaviour)) : (null, null))
                .Where(value => value.Item1 != null).Select(value => value.Item1 + " " + (value.Item2 is System.Collections.IList list ? "[" + string.Join(", ", list.Cast<object>()) + "]" : value.Item2));
            shown += $"  {behaviour.GetType().Name} enabled {behaviour.enabled}: {string.Join(", ", fields)}\n";
        }
        return shown;
    }
}
