/*
 * Reads commands from standard input and plays them against the game as a player and the Unity
 * player would. Start registers the two scene builders with Engine, queues scene 0 and runs one
 * frame, and that frame builds the menu. Command splits each line into words and looks up the
 * named object. It then calls a button method by reflection, toggles the object, fires its trigger
 * with the active Player bike, advances time or prints objects. Clicks, open, close and enter run
 * one more frame afterwards, so Start, Update and any queued scene load happen before the next
 * line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part. It loads the menu, then turns each line typed on
/// standard input into a tap, a trigger hit, waiting or a look at the scene.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Engine.Register(0, Scenes.Menu);
        Engine.Register(1, Scenes.Gameplay);
        SceneManager.LoadScene(0);
        Engine.Run(0);
    }

    public static void Command(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives none at all, so it is
        // ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        GameObject target = null;
        // The second word names an object except after wait, where it is a number of seconds; a
        // one-word show leaves target null and lists the whole scene.
        if (words.Length > 1 && words[0] != "wait")
        {
            // open, close and show reach hidden objects too; a tap or a trigger needs an active one.
            target = "open close show".Contains(words[0]) ? Engine.scene.Find(obj => obj.name == words[1]) : GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("No object " + words[1]);
                return;
            }
        }
        switch (words[0])
        {
            case "click" when words.Length > 2:
                // A Button's OnClick: a public method of a script on the object, with its int.
                object[] args = words.Skip(3).Select(word => (object)int.Parse(word)).ToArray();
                // Picks the first script on the object with a public method of that name taking
                // exactly that many parameters, so a click with too few or too many numbers finds
                // none.
                MonoBehaviour script = target.components.OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(words[2])?.GetParameters().Length == args.Length);
                if (script == null)
                {
                    Console.WriteLine("No method " + words[2] + " on " + words[1]);
                    return;
                }
                script.GetType().GetMethod(words[2]).Invoke(script, args);
                break;
            case "open":
            case "close":
                target.SetActive(words[0] == "open");
                break;
            case "enter":
                // In gameplay all four bikes carry the Player tag, but only active objects are
                // found, so this is the one bike shown; the menu has none.
                GameObject bike = GameObject.FindWithTag("Player");
                if (bike == null)
                {
                    Console.WriteLine("No Player bike");
                    return;
                }
                target.components.OfType<MonoBehaviour>().ToList().ForEach(c => Engine.Call(c, "OnTriggerEnter", bike.GetComponent<Collider>()));
                break;
            case "wait" when words.Length > 1:
                // Invariant culture reads the dot as the decimal point; Engine.Run rounds to
                // frames of 1/64 s, so 1.4 s runs 90 frames, and no extra frame follows.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "show" when target == null:
                foreach (GameObject obj in Engine.scene.Where(obj => obj.activeSelf))
                {
                    Text text = obj.GetComponent<Text>();
                    Console.WriteLine(text == null ? obj.name : obj.name + ": " + text.text);
                }
                return;
            case "show":
                Show(target);
                return;
            default:
                Console.WriteLine("Unknown command: " + line);
                return;
        }
        // A tap takes a frame.
        Engine.Run(0);
    }

    static void Show(GameObject obj)
    {
        Transform t = obj.transform;
        Console.WriteLine(obj.name + (obj.activeSelf ? " active" : " hidden") + " position " + Format(t.position.x, t.position.y, t.position.z)
            + " rotation " + Format(t.rotation.x, t.rotation.y, t.rotation.z, t.rotation.w) + " scale " + Format(t.localScale.x, t.localScale.y, t.localScale.z));
        // Skips components[0], the Transform that every GameObject adds first, since its values
        // are printed above.
        foreach (Component c in obj.components.Skip(1))
        {
            // Public fields and properties, without gameObject and transform from Component;
            // references print as names, and only strings and primitives are written, so vectors,
            // arrays and enums are left out.
            foreach (MemberInfo member in c.GetType().GetFields().Cast<MemberInfo>().Concat(c.GetType().GetProperties()).Where(m => m.DeclaringType != typeof(Component)))
            {
                object value = member is FieldInfo field ? field.GetValue(c) : ((PropertyInfo)member).GetValue(c);
                if (value is Component named)
                {
                    value = named.gameObject;
                }
                if (value is UnityEngine.Object unityObject)
                {
                    value = unityObject.name;
                }
                if (value is string || (value != null && value.GetType().IsPrimitive))
                {
                    Console.WriteLine("  " + c.GetType().Name + "." + member.Name + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
        }
    }

    static string Format(params float[] values)
    {
        // Up to three decimals, so 0.70710677 prints as 0.707 and 10 as 10.
        return "(" + string.Join(", ", values.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture))) + ")";
    }
}
