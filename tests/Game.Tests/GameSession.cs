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

    public GameSession(string prefsJson = null)
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        if (prefsJson != null) File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.json"), prefsJson);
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
