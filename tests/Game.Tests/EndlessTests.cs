using System;
using System.Reflection;
using Xunit;
using Xunit.Abstractions;

public class EndlessTests
{
    readonly ITestOutputHelper output;
    public EndlessTests(ITestOutputHelper output) { this.output = output; }

    static string Prefs(string extra)
    {
        return "{\"Key_IsFirstGame\":1,\"Key_StoryProgress\":99,\"Key_GuideProgress\":99,\"Key_UnlockSelmode\":2,\"Key_IsRecReward\":1,"
            + "\"Key_LastLoginDate\":\"" + DateTime.Now.Date.ToString() + "\"," + extra + "}";
    }

    static object Get(object o, string name)
    {
        Type t = o as Type ?? o.GetType();
        object target = o is Type ? null : o;
        const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        for (Type x = t; x != null; x = x.BaseType)
        {
            var p = x.GetProperty(name, F); if (p != null) return p.GetValue(target);
            var f = x.GetField(name, F); if (f != null) return f.GetValue(target);
        }
        throw new ArgumentException(name);
    }

    [Fact]
    public void Probe()
    {
        string probe = Environment.GetEnvironmentVariable("PROBE") ?? "";
        using (var game = new GameSession(Prefs(Environment.GetEnvironmentVariable("PROBE_PREFS") ?? "\"Key_CoinCount\":5000")))
        {
            game.Do("wait 7", "click UI_Menu_StartButton", "wait 1", "click EndlessMode", "wait 1", "click ButtonOk", "wait 1");
            foreach (string c in (Environment.GetEnvironmentVariable("PROBE_PRE") ?? "").Split(';')) if (c.Length > 0) game.Do(c);
            game.Do("click UI_Ready_Go");
            object flow = Get(game.Type("GameFlow"), "Instance");
            var done = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 600; i++)
            {
                object data = Get(flow, "OneTurnData");
                object player = Get(flow, "LocalPlayerObj");
                string ps = "";
                if (player != null)
                {
                    object pb = player.GetType().GetMethod("GetComponent", new Type[] { typeof(Type) }).Invoke(player, new object[] { game.Type("PlayerBehaviour") });
                    object pos = Get(Get(player, "transform"), "position");
                    ps = pb == null ? "" : (" pstate " + Get(pb, "CurrentState") + " pos " + pos);
                }
                string scr = game.Screen();
                string shows = "";
                foreach (string l in scr.Split('\n')) if (l.Contains("(Clone)")) shows += l.Trim() + " ";
                output.WriteLine(i * 0.25 + "s flow " + Get(flow, "CurrentState") + " m " + Get(data, "meters") + " coins " + Get(data, "coins") + ps + " | " + shows);
                if (probe.Contains("reward") && i == 40) data.GetType().GetProperty("isRewardTime").SetValue(data, true);
                int m = (int)Get(data, "meters");
                foreach (string a in (Environment.GetEnvironmentVariable("PROBE_AT") ?? "").Split(',')) if (a.Length > 0 && m >= int.Parse(a) && !done.Contains(a)) { done.Add(a); game.Do("swipe up"); }
                if (scr.Contains("UI_Balance(Clone)")) { output.WriteLine(scr); break; }
                foreach (string c in (Environment.GetEnvironmentVariable("PROBE_CLICK") ?? "").Split(';')) if (c.Length > 0 && scr.Contains("click " + c)) game.Do("click " + c);
                game.Do("wait 0.25");
            }
        }
    }
}
