using System;
using System.Reflection;
using Xunit;
using Xunit.Abstractions;

public class LevelModeTests
{
    readonly ITestOutputHelper output;
    public LevelModeTests(ITestOutputHelper output) { this.output = output; }

    const string Saved = "{\"Key_IsFirstGame\":1,\"Key_StoryProgress\":99,\"Key_GuideProgress\":99,\"Key_CoinCount\":5000}";

    [Fact]
    public void Probe()
    {
        using (var game = new GameSession(Saved))
        {
            output.WriteLine(game.Do("wait 1", "screen", "wait 2", "screen", "wait 4", "screen", "click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 5", "click Go", "wait 4", "screen"));
            object flow = game.Type("GameFlow").GetField("Instance").GetValue(null);
            var player = (UnityEngine_ObjectProxy)null;
            bool jumped = false;
            for (int i = 0; i < 200; i++)
            {
                object obj = flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow);
                object tr = obj.GetType().GetProperty("transform").GetValue(obj);
                object pos = tr.GetType().GetProperty("position").GetValue(tr);
                Type pbT = game.Type("PlayerBehaviour");
                object pb = obj.GetType().GetMethod("GetComponent", new Type[] { typeof(Type) }).Invoke(obj, new object[] { pbT });
                object st = pb.GetType().GetProperty("CurrentState").GetValue(pb);
                object et = game.Type("EasyTouch").GetField("enable", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(null);
                output.WriteLine(i + " pos " + pos + " state " + st + " flow " + flow.GetType().GetProperty("CurrentState").GetValue(flow) + " et " + et);
                if (!jumped && ((UnityEngine_V)null == null) && pos.ToString().Contains(", 5") && double.Parse(pos.ToString().Trim('(', ')').Split(',')[2]) > JumpAt) { jumped = true; game.Do("swipe up"); }
                game.Do(jumped ? "wait 0.1" : "wait 0.5");
                if (st.ToString() == "10") break;
            }
        }
    }
    
    [Fact]
    public void Probe2()
    {
        using (var game = new GameSession(Saved))
        {
            var err = new System.IO.StringWriter(); Console.SetError(err); Console.SetOut(err);
            game.Do("wait 7", "click UI_Menu_StartButton", "wait 1", "click LevelMode", "wait 5", "click Go", "wait 3");
            game.Type("Debuger").GetField("EnableLog").SetValue(null, true);
            game.Do("wait 22");
            output.WriteLine("----before again"); { object sam = game.Type("SceneAssetManager").GetField("Instance").GetValue(null); output.WriteLine(" roots " + ((System.Collections.ICollection)sam.GetType().GetField("_SceneRootCache", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(sam)).Count); } 
            game.Do("click UI_Again_Btn");
            for (int i = 0; i < 6; i++)
            {
                Type sii = game.Type("ScenceInteractItem");
                var all = (Array)game.Type("UnityEngine.Object").GetMethod("FindObjectsOfType", new Type[] { typeof(Type) }).Invoke(null, new object[] { sii });
                string line = i + ": " + all.Length + " items;";
                foreach (object o in all)
                {
                    object tr = o.GetType().GetProperty("transform").GetValue(o);
                    object data = sii.GetProperty("InnerData").GetValue(o);
                    object go = o.GetType().GetProperty("gameObject").GetValue(o);
                    line += " " + (data == null ? "?" : data.GetType().GetField("type").GetValue(data)) + "@" + tr.GetType().GetProperty("position").GetValue(tr) + (go.GetType().GetProperty("activeInHierarchy").GetValue(go));
                }
                output.WriteLine(line);
                object mgr = game.Type("ScenceInteractObjectManager").GetProperty("Instance").GetValue(null);
                output.WriteLine(" allRoot " + mgr.GetType().GetField("allRoot", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(mgr)
                  + " ready " + ((System.Collections.ICollection)mgr.GetType().GetField("readyQueue", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(mgr)).Count
                  + " done " + ((System.Collections.ICollection)mgr.GetType().GetField("doneQueue", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(mgr)).Count);
                var rq = (System.Collections.IEnumerable)mgr.GetType().GetField("readyQueue", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(mgr);
                foreach (object h in rq) { object hgo = h.GetType().GetProperty("gameObject").GetValue(h); output.WriteLine(" head " + h.GetType().GetField("worldPos").GetValue(h) + " destroyed " + (h.Equals(null)) + " active " + hgo.GetType().GetProperty("activeInHierarchy").GetValue(hgo) + " player " + mgr.GetType().GetProperty("cachedTransform").GetValue(mgr).GetType().GetProperty("position").GetValue(mgr.GetType().GetProperty("cachedTransform").GetValue(mgr))); break; }
                object sam = game.Type("SceneAssetManager").GetField("Instance").GetValue(null);
                output.WriteLine(" roots " + ((System.Collections.ICollection)sam.GetType().GetField("_SceneRootCache", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(sam)).Count);
                game.Do(i < 3 ? "wait 0.02" : "wait 1");
            }
            output.WriteLine(err.ToString());
        }
    }

    class UnityEngine_ObjectProxy { }
    class UnityEngine_V { }
    static double JumpAt = double.Parse(Environment.GetEnvironmentVariable("JUMPAT") ?? "56");
}
