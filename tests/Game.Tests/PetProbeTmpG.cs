using System;
using System.Reflection;
using Xunit;
using Xunit.Abstractions;

public class PetProbeTmpG
{
    readonly ITestOutputHelper output;
    public PetProbeTmpG(ITestOutputHelper output) { this.output = output; }
    const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static object Get(object o, string n) { for (Type t = o.GetType(); t != null; t = t.BaseType) { var p = t.GetProperty(n, F); if (p != null) return p.GetValue(o); var f = t.GetField(n, F); if (f != null) return f.GetValue(o); } return "?"; }

    [Fact]
    public void Mount()
    {
        string prefs = "{\"Key_IsFirstGame\":1,\"Key_StoryProgress\":99,\"Key_GuideProgress\":99,\"Key_UnlockSelmode\":2,\"Key_IsRecReward\":1,\"Key_LastLoginDate\":\"" + DateTime.Now.Date.ToString() + "\",\"Key_PetDataInit\":1,\"Key_PetLevelID2\":1,\"Key_PetPosID1\":2,\"Key_PetLevelID1\":1,\"Key_PetPosID2\":1}";
        using (var game = new GameSession(prefs))
        {
            game.Do("wait 8", "click UI_Menu_StartButton", "wait 1", "click EndlessMode", "wait 1", "click ButtonOk", "wait 1", "click UI_Ready_Go");
            for (int k = 0; k < 20 && !game.Screen().Contains("UI_Main(Clone)"); k++) game.Do("wait 0.5");
            MethodInfo findAll = game.Type("UnityEngine.Object").GetMethod("FindObjectsOfType", new Type[] { typeof(Type) });
            object flow = game.Type("GameFlow").GetField("Instance").GetValue(null);
            object player = Get(flow, "LocalPlayerObj");
            foreach (object pet in (Array)findAll.Invoke(null, new object[] { game.Type("PetBehaviour") }))
            {
                output.WriteLine("pet " + Get(pet, "PType") + " cd " + Get(pet, "SkillCoolDown") + " dur " + Get(pet, "SkillDuration"));
                pet.GetType().GetField("energy", F).SetValue(pet, (float)Get(pet, "SkillCoolDown"));
            }
            game.Do("wait 0.2");
            output.WriteLine(game.Screen());
            output.WriteLine(game.Do("click PetMountButton"));
            for (int i = 0; i < 30; i++)
            {
                object pb = player.GetType().GetMethod("GetComponent", new Type[] { typeof(Type) }).Invoke(player, new object[] { game.Type("PlayerBehaviour") });
                string s = "t" + i * 0.5 + " player " + Get(Get(player, "transform"), "position") + " st " + Get(pb, "CurrentState") + " spd " + Get(Get(pb, "PawnContorl"), "moveSpeed") + " inv " + Get(Get(flow, "CurrentMode"), "invincible");
                foreach (object pet in (Array)findAll.Invoke(null, new object[] { game.Type("PetBehaviour") }))
                {
                    object tr = Get(pet, "transform");
                    object par = Get(tr, "parent");
                    s += " | " + Get(pet, "PType") + " " + Get(tr, "position") + " parent " + (par == null ? "-" : Get(par, "name")) + " follow " + Get(pet, "isFollow");
                }
                object anim = Get(Get(pb, "AnimStats"), "_animation");
                s += " animParent " + Get(Get(Get(anim, "transform"), "parent"), "name");
                output.WriteLine(s);
                if (i == 15) output.WriteLine(game.Do("click PetSkillButton")); if (i==16||i==2) output.WriteLine(game.Screen());
                game.Do("wait 0.5");
            }
            output.WriteLine(game.Screen());
        }
    }
}
