/*
 * Drives the game from a script on standard input: after one frame so every Start has run, each
 * command line becomes mouse or key input plus frame steps.
 */
using System;
using System.Globalization;
using UnityEngine;

// Plays the engine's part: registers the scenes, loads main, then steps frames and feeds the player's input,
// one command a line from standard input:
//   wait SECONDS | tap NAME | press NAME | release NAME | drag NAME DX DY | key NAME
public static class Program
{
    public static void Main()
    {
        // Reset also clears the registered scenes, so Register must come after it.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("main");
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            // Every command but wait and key needs an object named by its second word; otherwise
            // the line is reported and skipped.
            if (words[0] != "wait" && words[0] != "key" && target == null)
            {
                Console.WriteLine("no object named " + (words.Length > 1 ? words[1] : "") + " in " + Application.loadedLevelName);
                continue;
            }
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "1.5" parse with a dot on any system; wait 1.5
                    // runs 75 frames of 0.02 seconds.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Engine.Tap(target);
                    break;
                case "press":
                case "release":
                    Input.SetMouse(Engine.ScreenPoint(target), words[0] == "press");
                    Engine.Step();
                    break;
                case "drag":
                    Vector3 from = Engine.ScreenPoint(target);
                    Vector3 world = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), 0);
                    // DX and DY are world units turned into a screen offset, so the pointer ends
                    // where the object would be after moving by them.
                    Vector3 by = Camera.main.WorldToScreenPoint(target.transform.position + world) - from;
                    Input.SetMouse(from, true);
                    Engine.Step();
                    // The button goes down at the start point, the pointer moves a tenth of the
                    // way per frame (i = 5 is halfway), and the button is released at the end:
                    // twelve frames in all.
                    for (int i = 1; i <= 10; i++)
                    {
                        Input.SetMouse(from + by * (i / 10f), true);
                        Engine.Step();
                    }
                    Input.SetMouse(from + by, false);
                    Engine.Step();
                    break;
                case "key":
                    Input.SetKey(words[1], true);
                    Engine.Step();
                    Input.SetKey(words[1], false);
                    Engine.Step();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
    }
}
