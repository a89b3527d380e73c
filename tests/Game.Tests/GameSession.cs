using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game for a test: its own data folder, and its own copy of the game's and the
/// stand-ins' assemblies, so that no static state passes from one test to the next.
/// </summary>
public sealed class GameSession : IDisposable
{
    static readonly string[] Isolated = { "Game", "Stubs", "run" };

    readonly AssemblyLoadContext context;
    readonly MethodInfo doCommand;
    public readonly string DataDir;

    /// <summary> Starts the game on saved values, and on a GameSetting.txt (that of an earlier start) when one is given. </summary>
    public GameSession(string prefsJson = null, string gameSetting = null)
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        if (prefsJson != null) File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.json"), prefsJson);
        if (gameSetting != null) File.WriteAllText(Path.Combine(DataDir, "GameSetting.txt"), gameSetting);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        context = new Isolation();
        Type program = Type("Program");
        doCommand = program.GetMethod("Do");
        program.GetMethod("Boot").Invoke(null, null);
    }

    public Type Type(string name)
    {
        foreach (string asm in Isolated)
        {
            Type t = context.LoadFromAssemblyName(new AssemblyName(asm)).GetType(name);
            if (t != null) return t;
        }
        throw new ArgumentException(name);
    }

    /// <summary>Runs commands of the start, one a line; returns what they print.</summary>
    public string Do(params string[] lines)
    {
        var sb = new System.Text.StringBuilder();
        foreach (string line in lines)
        {
            string output = (string)doCommand.Invoke(null, new object[] { line });
            if (!string.IsNullOrEmpty(output)) sb.AppendLine(output);
        }
        return sb.ToString();
    }

    public string Screen() { return Do("screen"); }

    /// <summary>
    /// Waits `step` game seconds at a time until the screen dump holds the text, for at most the seconds
    /// given; returns the last dump (the caller checks it if the text must have come).
    /// </summary>
    public string WaitFor(string text, float seconds, float step)
    {
        string wait = "wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture);
        int tries = (int)Math.Round(seconds / (double)step);
        string screen = Screen();
        for (int i = 0; i < tries && !screen.Contains(text); i++)
        {
            Do(wait);
            screen = Screen();
        }
        return screen;
    }

    /// <summary> Runs a frame at a time until the screen dump holds the text (at most the seconds given); returns every dump seen. </summary>
    public string ScreensUntil(string text, float seconds = 15)
    {
        string seen = "";
        for (int i = 0; i < seconds * 50; i++)
        {
            Do("wait 0.02");
            string screen = Screen();
            seen += screen;
            if (screen.Contains(text)) break;
        }
        return seen;
    }

    /// <summary> Saved progress past the tutorial, so that the start goes to the menu; `extra` adds "key":value pairs. </summary>
    public static string MenuPrefs(string extra = "")
    {
        return "{\"Key_IsFirstGame\":1,\"Key_StoryProgress\":99,\"Key_GuideProgress\":99" + (extra == "" ? "" : "," + extra) + "}";
    }

    /// <summary> Saved values of today's login reward already taken: the menu comes up with no login popup. </summary>
    public static string LoginTakenToday
    {
        get { return "\"Key_IsRecReward\":1,\"Key_LastLoginDate\":\"" + DateTime.Now.Date.ToString() + "\""; }
    }

    /// <summary> The value of a game class's static "Instance" field (GameFlow, UI_Menu_PreShow, ...). </summary>
    public object Instance(string type)
    {
        return Type(type).GetField("Instance").GetValue(null);
    }

    /// <summary> GameFlow's current state, as its enum's number. </summary>
    public long FlowState()
    {
        object flow = Instance("GameFlow");
        return (long)flow.GetType().GetProperty("CurrentState").GetValue(flow);
    }

    /// <summary>
    /// Runs the first track of levels 1 to 10, the tutorial's, making the moves it asks for: a jump over
    /// the monster at z 12.4, a slide under the one at 23, a jump and a second one over the tall one at
    /// 29.6, then a jump off each of the three climbing walls up the step, as the runner holds on to it.
    /// </summary>
    public void PassTheTutorialTrack()
    {
        object flow = Instance("GameFlow");
        object player = flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow);
        object transform = player.GetType().GetProperty("transform").GetValue(player);
        PropertyInfo position = transform.GetType().GetProperty("position");
        FieldInfo z = position.PropertyType.GetField("z");
        float[] at = { 11.2f, 21.7f, 26.6f, 27.6f };
        string[] swipes = { "up", "down", "up", "up" };
        for (int m = 0; m < at.Length; m++)
        {
            for (int i = 0; i < 2000 && (float)z.GetValue(position.GetValue(transform)) < at[m]; i++) Do("wait 0.02");
            Do("swipe " + swipes[m]);
        }
        object pb = player.GetType().GetMethod("GetComponent", new Type[] { typeof(Type) }).Invoke(player, new object[] { Type("PlayerBehaviour") });
        PropertyInfo state = pb.GetType().GetProperty("CurrentState");
        const long climbing = 16;
        for (int wall = 0; wall < 3; wall++)
        {
            for (int i = 0; i < 2000 && (long)state.GetValue(pb) != climbing; i++) Do("wait 0.02");
            Do("swipe up");
        }
    }

    /// <summary> The text of a file in the game's data folder. </summary>
    public string DataText(string file)
    {
        return File.ReadAllText(Path.Combine(DataDir, file));
    }

    public string Pref(string key)
    {
        return (string)Type("UnityEngine.PlayerPrefs").GetMethod("Raw").Invoke(null, new object[] { key });
    }

    public void Dispose()
    {
        try { Type("UnityEngine.Application").GetMethod("Quit").Invoke(null, null); } catch { }
        context.Unload();
        try { Directory.Delete(DataDir, true); } catch { }
    }

    sealed class Isolation : AssemblyLoadContext
    {
        public Isolation() : base(isCollectible: true) { }

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Isolated, name.Name) < 0) return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }
}
