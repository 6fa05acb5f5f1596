// The example host: does Unity's part for the game. It builds the named scene in code, then reads
// one command a line from standard input and runs the game's frames, until `quit`, the game quits or
// the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.SceneLoader = Scenes.Build;
        // With no argument the menu scene is built first; any other first argument is taken as the
        // scene name.
        Scenes.Build(args.Length > 0 ? args[0] : "menu");
        string line;
        // Engine.quit is tested before each read, so once the game quits the loop ends without
        // waiting for another line. A null from ReadLine means the input has ended.
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Execute(line);
    }

    /// <summary>Runs one typed command; anything it can't do is one line saying so.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces count as one: "  wait   2 " gives the words
        // wait and 2, and a blank line does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The words after the command, joined again by single spaces, form an object name that may
        // itself contain spaces.
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            // If a when guard fails, no case matches and the line falls through to the can't-do
            // message. InvariantCulture makes 0.5 parse the same in every locale.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return;
            // Both commands share this body. key needs a KeyCode name, matched ignoring case,
            // while button takes any one word. One frame then runs with it pressed.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode _):
            case "button" when words.Length == 2:
                Input.Press(words[1]);
                Engine.Frame();
                return;
            case "click":
                Pointer(rest, EventTriggerType.PointerClick);
                return;
            case "hover":
                Pointer(rest, EventTriggerType.PointerEnter);
                return;
            case "leave":
                Pointer(rest, EventTriggerType.PointerExit);
                return;
            // The last word is the value and everything between is the axis name, so "axis Mouse X
            // 0.5" sets Mouse X to 0.5. No frame runs.
            case "axis" when words.Length >= 3 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), value);
                return;
            case "show":
                Show(rest);
                return;
        }
        Console.WriteLine("can't do: " + line.Trim());
    }

    static void Pointer(string name, EventTriggerType id)
    {
        // Only objects with an EventTrigger count, and the first in Engine.Objects order wins.
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name && o.GetComponent<EventTrigger>() != null);
        if (target == null)
            Console.WriteLine("nothing to click named " + name);
        else if (!target.activeInHierarchy)
            Console.WriteLine(name + " is not active");
        else
        {
            target.GetComponent<EventTrigger>().Execute(id);
            Engine.Frame();
        }
    }

    static void Show(string name)
    {
        // OrderBy on the inactive flag puts false first and is stable. An active object of that
        // name is therefore shown before an inactive one, and among equals the first found wins.
        GameObject o = Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        if (o == null)
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        Console.WriteLine(name + " active=" + o.activeInHierarchy + " position=" + o.transform.position + " rotation=" + o.transform.rotation.eulerAngles);
        foreach (Component c in o.Components.Where(c => !(c is Transform)))
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            var fields = c.GetType().GetFields(flags).Select(f => (f.Name, f.FieldType, Value: f.GetValue(c)));
            // Properties declared on Component or UnityEngine.Object themselves are skipped,
            // leaving those of the component's own type and its other bases.
            var properties = c.GetType().GetProperties(flags).Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                .Select(p => (p.Name, Type: p.PropertyType, Value: p.GetValue(c)));
            // Only primitives, strings and UnityEngine value types such as Vector3 are printed;
            // references, arrays and other structs are left out.
            foreach (var (member, type, value) in fields.Concat(properties))
                if (type.IsPrimitive || type == typeof(string) || type.IsValueType && type.Namespace == "UnityEngine")
                    Console.WriteLine("  " + c.GetType().Name + "." + member + " = " + Format(value));
        }
    }

    static string Format(object value)
    {
        // Formattable values use InvariantCulture. Others have their newlines escaped so each
        // member stays on one output line. A null value gives null, which prints as nothing.
        return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value?.ToString()?.Replace("\n", "\\n");
    }
}
