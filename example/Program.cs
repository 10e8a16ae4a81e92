/*
 * Drives the game from the console: each line until end of input or "quit" is split into words,
 * and the first word picks a command. Commands that tap or send a message then run one frame, so
 * the game reacts before the next line is read. "show" prints each label's text and each sprite's
 * name. Any thrown error, such as a missing word, a bad number or an unknown object, is printed
 * and the loop goes on.
 */
using System;
using System.Globalization;
using UnityEngine;

// The example host: starts in MenuScene and turns typed commands into taps and frames.
Scenes.Load("MenuScene");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        // An empty or all-space line has no words, so it falls to the empty case, which does
        // nothing.
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "click":
                // UIEventListener turns the OnClick message into its onClick callback, which is
                // the same path a tap takes.
                Find(words[1]).SendMessage("OnClick");
                Scenes.Frame();
                break;
            case "send":
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                Scenes.Frame();
                break;
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Scenes.Frame();
                break;
            case "load":
                Scenes.Load(words[1]);
                break;
            case "show":
                foreach (MonoBehaviour widget in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                {
                    // A button label prints as, for example, "b3/Label: 13".
                    string name = (widget.transform.parent != null ? widget.transform.parent.name + "/" : "") + widget.name;
                    if (widget is UILabel label)
                        Console.WriteLine(name + ": " + label.text);
                    else if (widget is UISprite sprite)
                        Console.WriteLine(name + " [" + sprite.spriteName + "]");
                }
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click NAME, send NAME METHOD [ARG], frames N, load SCENE, show, quit");
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("Error: " + e.Message);
    }
}

static GameObject Find(string name)
{
    GameObject go = GameObject.Find(name);
    return go ? go : throw new ArgumentException("no active object " + name);
}

static object Argument(string word)
{
    // The parses are tried in this order, so "3" becomes int 3, "0.5" becomes float 0.5 with a dot
    // in any culture, and anything else stays a string.
    if (int.TryParse(word, out int whole))
        return whole;
    if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
        return number;
    return word;
}
