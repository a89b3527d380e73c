using System;
using System.Collections.Generic;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The story tutorial (guide mode): the opening cutscene and in-run finger tips of a first start,
/// and the starter pet of guide step 3.
/// </summary>
public class GuideTests
{
    readonly ITestOutputHelper output;

    public GuideTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    /// <summary> Runs a tenth of a second at a time until the screen dump holds the text (at most the seconds given). </summary>
    static string WaitForScreen(GameSession game, string text, float seconds = 20)
    {
        string screen = game.Screen();
        for (int i = 0; i < seconds * 10 && !screen.Contains(text); i++)
        {
            game.Do("wait 0.1");
            screen = game.Screen();
        }
        return screen;
    }

    string Probe(GameSession game)
    {
        object flow = game.Type("GameFlow").GetField("Instance").GetValue(null);
        object player = flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow);
        if (player == null) return "no player";
        object pb = player.GetType().GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(game.Type("PlayerBehaviour")).Invoke(player, null);
        if (pb == null) return "no player";
        object state = pb.GetType().GetProperty("CurrentState").GetValue(pb);
        object tr = player.GetType().GetProperty("transform").GetValue(player);
        object pos = tr.GetType().GetProperty("position").GetValue(tr);
        string roots = "";
        foreach (object r in (Array)game.Type("UnityEngine.Object").GetMethod("FindObjectsOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Type("SceneRoot") }))
        {
            object rt = r.GetType().GetProperty("transform").GetValue(r);
            roots += " " + r.GetType().GetField("resName").GetValue(r) + "@" + rt.GetType().GetProperty("position").GetValue(rt);
        }
        return roots + " state " + state + " pos " + pos + " flow " + flow.GetType().GetProperty("CurrentState").GetValue(flow) + " ts " + game.Type("UnityEngine.Time").GetProperty("timeScale").GetValue(null);
    }

    [Fact]
    public void FirstStartTutorialRunTeachesTheSwipesThenOpensTheMenu()
    {
        using (var game = new GameSession("{\"Key_IsFirstGame\":1}"))
        {
            var tips = new Dictionary<string, string> {
                { "跳起来躲过它！", "up" }, { "快铲一下~！", "down" }, { "跳过去！", "up" }, { "再来一下~", "up" },
                { "跳上去！", "up" }, { "跳得更高！", "up" }, { "快到顶儿了！", "up" } };
            string screen = WaitForScreen(game, "新手教学", 40);
            game.Do("click UI_TipFrame_BtnYes");
            string last = null;
            for (int i = 0; i < 600 && !screen.Contains("UI_Menu(Clone)"); i++)
            {
                screen = game.Screen();
                foreach (var tip in tips)
                {
                    if (screen.Contains("label Tip: " + tip.Key) && last != tip.Key)
                    {
                        last = tip.Key;
                        output.WriteLine(tip.Key + " " + Probe(game));
                        game.Do("swipe " + tip.Value);
                        output.WriteLine("  after " + Probe(game));
                    }
                }
                if (i % 5 == 0) output.WriteLine(i + " " + Probe(game));
                game.Do("wait 0.1");
            }
            output.WriteLine(screen);
            Assert.Contains("UI_Menu(Clone)", screen);
            Assert.Equal("2", game.Pref("Key_GuideProgress"));
            Assert.Equal("1", game.Pref("Key_StoryProgress"));
        }
    }
}
