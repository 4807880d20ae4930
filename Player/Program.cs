// The start: does the Unity player's part, headless. It starts the stand-in web server on this machine, points
// URILibrary at it, registers the root objects of each scene the program loads, loads the launcher scene and runs
// the frame loop. Input lines stand in for the screen, mouse, keyboard and hosting page:
//   click <GameObject>                 presses that object's button or toggle as a click would
//   type <GameObject> <text>           fills its text field as typing would (raising its events)
//   send <GameObject> <method> [arg]   delivers a message to its public methods, as a page does (no app opens by it)
//   key <Key> [modifiers]              presses that key with the modifier keys held (key A LeftControl), then lets go
//   look                               prints the scene's objects (the headless screen)
//   wait <seconds>                     lets that much time pass (frames keep running meanwhile)
//   quit                               ends the program
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var server = ServerStart.StartIfFree();
            Scenes.PointAtThisMachine();
            Scenes.RegisterAll();
            SceneManager.LoadScene(Scenes.Launcher);
            EngineHost.Frame();

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            while (!EngineHost.QuitRequested)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    if (!Commands.Run(line)) break;
                    continue;
                }
                if (lines.IsCompleted)
                {
                    // Input has ended: let what the last lines started finish, then stop.
                    Commands.Wait(2f);
                    break;
                }
                Commands.FrameInRealTime();
            }
            server?.Stop();
            return 0;
        }
    }

    /// <summary>The input lines: the headless screen, mouse, keyboard and hosting page.</summary>
    public static class Commands
    {
        public static bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string verb = parts[0];
            string rest = parts.Length > 1 ? parts[1] : "";
            switch (verb)
            {
                case "quit":
                    return false;
                case "look":
                    Console.Write(HeadlessScreen.Look());
                    return true;
                case "wait":
                    Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    return true;
                case "click":
                    Report(UserInput.Click(rest));
                    break;
                case "type":
                    {
                        string[] p = rest.Split(new[] { ' ' }, 2);
                        Report(UserInput.Type(p[0], p.Length > 1 ? p[1] : ""));
                        break;
                    }
                case "send":
                    {
                        string[] p = rest.Split(new[] { ' ' }, 3);
                        if (p.Length < 2) { Console.WriteLine("usage: send <GameObject> <method> [argument]"); return true; }
                        Report(UserInput.Send(p[0], p[1], p.Length > 2 ? p[2] : null));
                        break;
                    }
                case "key":
                    {
                        string[] p = rest.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length < 1) { Console.WriteLine("usage: key <Key> [modifiers]"); return true; }
                        Report(UserInput.Key(p[0], p.Skip(1).ToArray()));
                        break;
                    }
                default:
                    Console.WriteLine("unknown input line: " + line + " (click, type, send, key, look, wait, quit)");
                    return true;
            }
            // A click or a key takes a few frames to show, as on screen.
            Wait(0.25f);
            return true;
        }

        static void Report(string error)
        {
            if (error != null) Console.WriteLine(error);
        }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)(seconds * 60f));
            for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) FrameInRealTime();
        }

        // One frame, paced at about 60 a second of real time so web requests and timers keep their pace.
        public static void FrameInRealTime()
        {
            EngineHost.Frame();
            Thread.Sleep(16);
        }
    }
}
