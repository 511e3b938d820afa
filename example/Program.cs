// The start: does Unity's part as the host. It builds the scenes (Scenes.cs), loads "Menu", then reads a player's
// commands, one a line, runs frames of 1/60 s on the stand-in and prints the scene and its texts after each command.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene("Menu");
Engine.Frame();
Engine.Frame();
Print();
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    var arg = words.Length > 1 ? words[1] : "";
    var key = default(KeyCode);
    if ((words[0] == "press" || words[0] == "release") && !Enum.TryParse(arg, true, out key))
    {
        Console.WriteLine("no key " + arg + ": Space, A or D");
        continue;
    }
    var target = GameObject.Find(arg);
    if ((words[0] == "tap" || words[0] == "show") && target == null)
    {
        Console.WriteLine("no active object named " + arg);
        continue;
    }
    switch (words[0])
    {
        case "click": Input.Click(); Engine.Frame(); break;
        case "press": Input.Press(key); Engine.Frame(); break;
        case "release": Input.Release(key); Engine.Frame(); break;
        case "tap": target.SendMessage(words.Length > 2 ? words[2] : ""); Engine.Frame(); break;
        case "show": Console.WriteLine(arg + " at " + target.transform.position + ", scale " + target.transform.localScale); break;
        case "wait":
            for (int i = 0; double.TryParse(arg, out var seconds) && i < seconds * 60; i++)
                Engine.Frame();
            break;
        default: Console.WriteLine("unknown command: " + words[0] + " (click, press, release, tap, wait, show)"); continue;
    }
    Print();
}

static void Print()
{
    var texts = new[] { "StartText", "Score", "Highscore" }.Select(GameObject.Find).Where(g => g != null).Select(g => g.GetComponent<Text>());
    Console.WriteLine(string.Join("  ", texts.Select(t => t.gameObject.name + ": " + t.text).Prepend(SceneManager.GetActiveScene().name)));
}
