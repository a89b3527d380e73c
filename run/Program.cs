// The start: does the host's part that Unity's player does. It loads the first scene, runs the
// frame loop and reads commands, one a line, from a file named as the first argument or from
// standard input: wait SECONDS, click NAME [N], swipe up|down|left|right, tap, key NAME, type TEXT,
// screen, prefs KEY..., quit. Once the game has quit, no command is run.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public const string FirstScene = "Main";

    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Boot();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string output = Do(line);
            if (output == null) break;
            if (output.Length > 0) Console.WriteLine(output);
        }
        Application.Quit();
        return 0;
    }

    /// <summary>Loads the first scene and runs its first frame.</summary>
    public static void Boot()
    {
        Host.LoadFirstScene(FirstScene);
        Host.Step();
    }

    /// <summary>Runs one command; returns what it prints, or null for quit (or when the game has quit).</summary>
    public static string Do(string line)
    {
        if (Host.HasQuit) return null;
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "wait":
                Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                return "";
            case "click":
                string[] words = arg.Split(' ');
                int nth;
                bool hit = words.Length == 2 && int.TryParse(words[1], out nth) ? UICamera.Click(words[0], nth) : UICamera.Click(arg);
                Host.Step();
                return hit ? "" : "no clickable object named " + arg;
            case "swipe":
                EasyTouch.SwipeType dir = (EasyTouch.SwipeType)Enum.Parse(typeof(EasyTouch.SwipeType), arg, true);
                Host.PressMouse(dir == EasyTouch.SwipeType.Left ? -100f : dir == EasyTouch.SwipeType.Right ? 100f : 0f,
                    dir == EasyTouch.SwipeType.Down ? -100f : dir == EasyTouch.SwipeType.Up ? 100f : 0f);
                EasyTouch.RaiseSwipe(dir);
                Host.Step();
                return "";
            case "tap":
                Host.PressMouse();
                EasyTouch.RaiseTap();
                Host.Step();
                return "";
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Host.Step();
                return "";
            case "type":
                UIInput.Type(arg);
                Host.Step();
                return "";
            case "screen":
                return ScreenDump.Text();
            case "prefs":
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (string key in arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    sb.AppendLine(key + " = " + (PlayerPrefs.Raw(key) ?? "(none)"));
                }
                return sb.ToString().TrimEnd();
            case "quit":
                return null;
        }
        return "unknown command: " + line;
    }
}
