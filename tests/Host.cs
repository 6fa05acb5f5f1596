using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene as the example does: built by the example, driven by typed commands.</summary>
public class Host
{
    public readonly List<string> Lines = new List<string>();

    public Host(string scene)
    {
        Engine.Reset();
        Engine.Output = Lines.Add;
        Engine.SceneLoader = Scenes.Build;
        Scenes.Build(scene);
    }

    public void Type(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    /// <summary>Whether a reported line, its time left out, reads so.</summary>
    public bool Saw(string line) => Count(line) > 0;

    public int Count(string line) => Lines.Count(l => l.Substring(l.IndexOf(' ') + 1) == line);

    public static T Get<T>() => Engine.Objects.SelectMany(o => o.Components).OfType<T>().First();

    public static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);

    /// <summary>Interior: through the intro, the food and the tray, to the moment the player can walk.</summary>
    public void ToWalking()
    {
        Type("wait 8.5", "click ui_dispenser", "wait 7", "click ui_bowl", "wait 1.5");
    }

    /// <summary>Exterior: the keypad in view, without the intro and the rules call.</summary>
    public void ToKeypad()
    {
        Type("wait 1.1");
        Get<CameraPanner>().StartPan("detonator");
    }

    public void Shoot(params string[] cells)
    {
        foreach (string cell in cells)
            Type("click ui_" + "abcdefghij"[int.Parse(cell.Substring(0, 1)) - 1], "click ui_" + cell.Substring(1), "click ui_check", "wait 0.2");
    }
}
