// Stands in for the Unity player on a phone: it loads scene 0 and plays the app from typed
// commands, one a line, in place of taps, keys and the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    static void Main()
    {
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// click NAME, key escape, drag NAME VX VY, wait SECONDS or show NAME; each input lasts one frame.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ');
        string name = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(name);
        switch (words[0])
        {
            case "click":
                if (target == null || target.GetComponent<Button>() == null)
                {
                    Console.WriteLine("no button " + name);
                    return;
                }
                target.GetComponent<Button>().onClick.Invoke();
                Engine.Frame();
                break;
            case "key":
                Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
                Engine.Frame();
                break;
            case "drag":
                if (target == null || target.GetComponent<ScrollRect>() == null)
                {
                    Console.WriteLine("no scroll view " + name);
                    return;
                }
                target.GetComponent<ScrollRect>().velocity = new Vector2(float.Parse(words[2]), float.Parse(words[3]));
                Input.mouseUp = true;
                Engine.Frame();
                // Velocity is zeroed after the one frame, so the view does not glide on with
                // inertia as a Unity ScrollRect does after a release.
                target.GetComponent<ScrollRect>().velocity = Vector2.zero;
                break;
            case "wait":
                Engine.Run(float.Parse(name));
                break;
            case "show":
                if (target == null)
                {
                    Console.WriteLine("no object " + name);
                    return;
                }
                Show(target, "");
                break;
            default:
                Console.WriteLine("commands: click NAME, key escape, drag NAME VX VY, wait SECONDS, show NAME");
                break;
        }
    }

    static void Show(GameObject gameObject, string indent)
    {
        string line = indent + gameObject.name + " " + gameObject.transform.localPosition + " rot " + gameObject.transform.localEulerAngles;
        Image image = gameObject.GetComponent<Image>();
        Text text = gameObject.GetComponent<Text>();
        if (image != null)
        {
            line += " sprite " + (image.sprite == null ? "none" : image.sprite.name) + " alpha " + image.color.a.ToString("0.##");
        }
        if (text != null)
        {
            line += " text " + text.text;
        }
        Console.WriteLine(line);
        foreach (Transform child in gameObject.transform.children.Where(child => child.gameObject.activeSelf))
        {
            Show(child.gameObject, indent + "  ");
        }
    }
}
