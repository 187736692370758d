// The host's part, as Unity would do it: runs the loaded scene's frames and turns typed commands
// into the button clicks and mouse input a player would give, then tells what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>Runs one command: play, howplay, sound, replay, down X Y, move X Y, up, wait S.</summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        int length = words[0] switch { "down" or "move" => 3, "wait" => 2, _ => 1 };
        var numbers = new float[length];
        if (words.Length < length || !Enumerable.Range(1, length - 1).All(i => float.TryParse(words[i], CultureInfo.InvariantCulture, out numbers[i])))
        {
            Console.WriteLine("bad number in: " + command);
            return;
        }
        switch (words[0])
        {
            case "play": Uimanager.instance.OnPlay(); break;
            case "howplay": Uimanager.instance.OpPlayOnHowPlay(); break;
            case "sound": Uimanager.instance.SetSound(); break;
            case "replay": Uimanager.instance.Replay(); break;
            case "down": Input.Press(new Vector3(numbers[1], numbers[2], 0)); break;
            case "move": Input.mousePosition = new Vector3(numbers[1], numbers[2], 0); break;
            case "up": Input.Release(); break;
            case "wait": Engine.Run(numbers[1]); return;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        Engine.Frame();
    }

    /// <summary>Screen pixel of a world point, the inverse of Camera.ScreenToWorldPoint.</summary>
    public static Vector2 ToScreen(Vector3 world)
    {
        Camera camera = Camera.main;
        float pixelsPerUnit = Screen.height / (2 * camera.orthographicSize);
        Vector3 offset = world - camera.transform.position;
        return new Vector2(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit);
    }

    /// <summary>One line of what the screen shows.</summary>
    public static string Status()
    {
        Uimanager ui = Uimanager.instance;
        string At(Vector3 world) { Vector2 p = ToScreen(world); return $"({p.x:F0},{p.y:F0})"; }
        var enemies = GameObject.FindGameObjectsWithTag("destroid")
            .Where(o => o.GetComponent<EnamyShoot>() ? !o.GetComponent<EnamyShoot>().isdie : o.GetComponent<Enmayrun>())
            .Select(o => At(o.transform.position + new Vector3(0, 1, 0)));
        string line = $"score {Uimanager.score} | hp {ui.sliderHp.value:F0} | enemies {string.Join(" ", enemies)} | sound {(PlayerPrefs.GetInt("Sound") == 1 ? "on" : "off")}"
            + $" | tutorial {(ui.GetComponent<Animator>().GetBool("hpl") ? "shown" : "no")}";
        var items = new[] { "hp", "dieall" }.SelectMany(tag => GameObject.FindGameObjectsWithTag(tag)
            .Select(o => $" {tag} {At(o.transform.position)}")).ToList();
        if (items.Count > 0) line += " | items" + string.Concat(items);
        if (ui.PaneLost.activeSelf) line += $" | lost \"{ui.txtDelayScore.text}\" \"{ui.txtMaxScore.text}\"";
        return line;
    }

    public static void Main()
    {
        Scene.Load();
        Engine.Frame();
        Console.WriteLine(Status());
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            Run(command);
            Console.WriteLine(Status());
        }
    }
}
