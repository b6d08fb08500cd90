// Stands in for the Unity player: loads the first scene (or the one named), then runs the typed
// commands of standard input, one a line, printing the log as it goes.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Boots the scene named by the first argument, or intro0 when none is given. It then runs one
    /// command per input line until the input ends or the engine reports a quit, and returns 0 in
    /// every case.
    /// </summary>
    static int Main(string[] args)
    {
        Engine.Boot(args.Length > 0 ? args[0] : "intro0");
        string line;
        // HasQuit is checked before each read, so a quit raised inside the game stops the loop
        // without waiting for another line.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            // The split is capped at four words, so the fourth keeps the rest of the line: "send
            // Obj Method two words" passes "two words" whole.
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "quit": Engine.End(); return 0;
                case "frames": Engine.Frames(words.Length > 1 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 1); break;
                // This guard must stay above the general send case, or these two method names
                // would reach SendMessage.
                case "send" when words.Length >= 3 && (words[2] == "payHandlerSuccess" || words[2] == "payOrderHandlerSuccess"):
                    Console.WriteLine(words[2] + " refused: payments come only from the billing host (the Android activity), which is absent");
                    break;
                case "send" when words.Length >= 3:
                    // GameObject.Find only sees active objects, hence the message.
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null) Console.WriteLine("no active object " + words[1]);
                    else if (words.Length > 3) target.SendMessage(words[2], words[3]);
                    else target.SendMessage(words[2]);
                    // Each input step runs one frame, so its effects show before the next line is
                    // read.
                    Engine.Frames(1);
                    break;
                case "key" when words.Length >= 2:
                    // The name is matched ignoring case; an unknown name throws.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Engine.Frames(1);
                    break;
                // An unknown direction fails TryParse and falls through to the help text.
                case "swipe" when words.Length >= 2 && Enum.TryParse(words[1], true, out FingerGestures.SwipeDirection direction):
                    FingerGestures.Swipe(direction);
                    Engine.Frames(1);
                    break;
                // Drag needs five words, more than the four-word cap allows, so the line is split
                // again uncapped.
                case "drag" when line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries) is { Length: 5 } d:
                    // "drag 10 20 5 -3" gives n = {10, 20, 5, -3}.
                    float[] n = Array.ConvertAll(d[1..], w => float.Parse(w, CultureInfo.InvariantCulture));
                    FingerGestures.Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
                    Engine.Frames(1);
                    break;
                case "touch" when words.Length == 3:
                    FingerGestures.Touch(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                    Engine.Frames(1);
                    break;
                case "joystick" when words.Length == 3:
                    UltimateJoystick.held = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    Engine.Frames(1);
                    break;
                case "alert":
                    // Substring(6) drops "alert" and its space; a bare "alert" passes null.
                    EtceteraAndroidManager.Answer(words.Length > 1 ? line.Trim().Substring(6).Trim() : null);
                    Engine.Frames(1);
                    break;
                case "push" when words.Length >= 2:   // a push that brings a gift, as the absent push service would hand it to the game
                    // No frame is run here; the game reads these flags on its later frames.
                    DeadHunter.PUSH_GIFT = words[1];
                    DeadHunter.PUSH_active = true;
                    break;
                case "background": Engine.Pause(true); break;   // Android sends the app away
                case "foreground": Engine.Pause(false); break;  // and brings it back
                case "show": Console.Write(Engine.Describe()); break;
                case "prefs": Console.WriteLine(PlayerPrefs.Describe()); break;
                default: Console.WriteLine("commands: frames N | send OBJECT METHOD [ARG] | key KEYCODE | swipe DIRECTION | drag X Y DX DY | touch X Y | joystick X Y | alert [BUTTON] | push GIFT | background | foreground | show | prefs | quit"); break;
            }
        }
        // Reached when the input ends or the game quits; the quit command calls End and returns by
        // itself.
        Engine.End();
        return 0;
    }
}
