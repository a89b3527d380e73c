using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Endless mode (JOBS.md J7, J9, J11d): the mode is picked in UI_SelectMode, the player names
/// himself, UI_Ready starts the run; with no swipe the runner meets the first road's monster about
/// 26 m in and dies, and the revive offers follow: the ghost potion and the relay (UI_ActionPro,
/// refused by letting its time run out), then UI_Revive for 5 diamonds; refused, the run ends in
/// UI_Balance.
/// </summary>
public class EndlessTests
{
    static string Prefs(string extra)
    {
        // Past the tutorial, endless unlocked, today's login reward taken: the menu comes up with no popup.
        return GameSession.MenuPrefs("\"Key_UnlockSelmode\":2," + GameSession.LoginTakenToday + "," + extra);
    }

    /// <summary>Waits up to the given game seconds for a text on the screen; returns the screen.</summary>
    static string WaitFor(GameSession game, string text, int seconds)
    {
        string screen = game.WaitFor(text, seconds, 0.25f);
        Assert.Contains(text, screen);
        return screen;
    }

    /// <summary>From the start to the endless mode's first screen: the menu, UI_SelectMode, "EndlessMode".</summary>
    static void ToEndless(GameSession game)
    {
        WaitFor(game, "click UI_Menu_StartButton", 20);
        Assert.Equal("", game.Do("click UI_Menu_StartButton", "wait 1"));
        Assert.Equal("", game.Do("click EndlessMode", "wait 1"));
    }

    [Fact]
    public void RunToDeathWithEveryOfferRefusedEndsInTheBalanceAndSavesTheHighScore()
    {
        using (var game = new GameSession(Prefs("\"Key_GhostDrugProCount\":1,\"Key_RolerelayProCount\":1")))
        {
            ToEndless(game);
            WaitFor(game, "label Title: 你的名字", 1);

            game.Do("type 傻瓜", "click ButtonOk", "wait 0.5");
            Assert.Contains("label Content: 不能包含敏感词汇", game.Screen());
            Assert.Null(game.Pref("Key_EndlessMode_PlayerName"));

            game.Do("click UI_TipFrame_BtnKnow", "type Neo", "click ButtonOk", "wait 1");
            Assert.Equal("Neo", game.Pref("Key_EndlessMode_PlayerName"));
            WaitFor(game, "label PlayerName: Neo", 1);

            game.Do("click UI_Ready_Go");
            WaitFor(game, "click GhostDrug", 30);
            Assert.Contains("click ActionRelay", game.Screen());
            WaitFor(game, "UI_Revive(Clone)", 10);
            game.Do("click UI_Revive_No");
            WaitFor(game, "UI_Balance(Clone)", 10);
            // A tap skips the score's count-up.
            game.Do("key Mouse0");
            string screen = game.Screen();

            string best = game.Pref("Key_HighScoreInEndless");
            Assert.True(int.Parse(best) > 0);
            Assert.Contains("label Score: " + best, screen);
            Assert.Contains("label HighScore: " + best, screen);
            Assert.Contains("label Meter: 26", screen);
            Assert.Contains("click AgainButton", screen);
            // Refused offers leave the items unspent.
            Assert.Equal("1", game.Pref("Key_GhostDrugProCount"));
            Assert.Equal("1", game.Pref("Key_RolerelayProCount"));

            game.Do("click MenuButton", "wait 1");
            Assert.Contains("click UI_Menu_Rank", WaitFor(game, "UI_Menu(Clone)", 2));
        }
    }

    [Fact]
    public void DiamondReviveWithTooFewDiamondsIsRefusedAndTheRunEnds()
    {
        using (var game = new GameSession(Prefs("\"Key_EndlessMode_PlayerName\":\"Neo\",\"Key_DiamondCount\":4")))
        {
            ToEndless(game);
            WaitFor(game, "click UI_Ready_Go", 1);
            game.Do("click UI_Ready_Go");
            WaitFor(game, "click UI_Revive_Yes", 30);

            game.Do("click UI_Revive_Yes", "wait 0.2");
            Assert.Contains("label Content: 您的钻石数量不足，请去商店购买哦！", game.Screen());
            Assert.Equal("4", game.Pref("Key_DiamondCount"));

            game.Do("click UI_TipFrame_BtnKnow");
            string screen = WaitFor(game, "UI_Balance(Clone)", 10);
            Assert.Contains("label Meter: 26", screen);
            Assert.Equal("4", game.Pref("Key_DiamondCount"));

            // Untapped, the score counts up to the run's score in about 3 seconds.
            game.Do("wait 4");
            Assert.Contains("label Score: " + game.Pref("Key_HighScoreInEndless"), game.Screen());
        }
    }

    [Fact]
    public void StartItemsBoughtOnUI_ReadyAreUsedInTheRun()
    {
        using (var game = new GameSession(Prefs("\"Key_EndlessMode_PlayerName\":\"Neo\",\"Key_CoinCount\":5000")))
        {
            ToEndless(game);
            // No run uses the shield: it is not sold.
            Assert.DoesNotContain("ProtectionPro", WaitFor(game, "click UI_Ready_Go", 1));
            game.Do("click StartAddSpeedPro", "click MagentPro", "click UI_Ready_Go");
            Assert.Equal("3700", game.Pref("Key_CoinCount"));

            WaitFor(game, "click StartSprint", 15);
            game.Do("click StartSprint", "wait 5");
            Assert.Equal("0", game.Pref("Key_StartAddSpeedProCount"));
            Assert.Equal("0", game.Pref("Key_MagentProoCount"));
            // The sprint carries the runner past the monster that ends a plain run at 26 m.
            Assert.True(int.Parse(Regex.Match(game.Screen(), "label Distance: (\\d+)").Groups[1].Value) > 40);
        }
    }

    /// <summary> A child of the runner with a SkinnedMeshRenderer wearing new materials of the names given. </summary>
    static object Dress(GameSession game, string name, params string[] materials)
    {
        object flow = game.Instance("GameFlow");
        object player = flow.GetType().GetProperty("LocalPlayerObj").GetValue(flow);
        object child = System.Activator.CreateInstance(game.Type("UnityEngine.GameObject"), name);
        object transform = child.GetType().GetProperty("transform").GetValue(child);
        transform.GetType().GetProperty("parent").SetValue(transform, player.GetType().GetProperty("transform").GetValue(player));
        object renderer = child.GetType().GetMethod("AddComponent", new[] { typeof(System.Type) }).Invoke(child, new object[] { game.Type("UnityEngine.SkinnedMeshRenderer") });
        System.Type material = game.Type("UnityEngine.Material");
        System.Array worn = System.Array.CreateInstance(material, materials.Length);
        for (int i = 0; i < materials.Length; i++)
        {
            object m = System.Activator.CreateInstance(material);
            material.GetProperty("name").SetValue(m, materials[i]);
            worn.SetValue(m, i);
        }
        renderer.GetType().GetProperty("sharedMaterials").SetValue(renderer, worn);
        return renderer;
    }

    static string Worn(object renderer)
    {
        var names = new System.Collections.Generic.List<string>();
        foreach (object m in (System.Array)renderer.GetType().GetProperty("sharedMaterials").GetValue(renderer))
        {
            names.Add(m == null ? "-" : (string)m.GetType().GetProperty("name").GetValue(m));
        }
        return string.Join(" ", names);
    }

    [Fact]
    public void EachGhostReviveGivesTheRunnerBackHisOwnMaterials()
    {
        using (var game = new GameSession(Prefs("\"Key_EndlessMode_PlayerName\":\"Neo\",\"Key_GhostDrugProCount\":2")))
        {
            ToEndless(game);
            for (int run = 1; run <= 2; run++)
            {
                WaitFor(game, "click UI_Ready_Go", 5);
                game.Do("click UI_Ready_Go");
                // A one-material part, then a two-material one.
                WaitFor(game, "UI_Main(Clone)", 15);
                object body = Dress(game, "Body" + run, "body" + run);
                object face = Dress(game, "Face" + run, "skin" + run, "eyes" + run);
                WaitFor(game, "click GhostDrug", 30);
                game.Do("click GhostDrug", "wait 3");
                Assert.NotEqual("body" + run, Worn(body));

                WaitFor(game, "click AgainButton", 40);
                Assert.Equal("body" + run, Worn(body));
                Assert.Equal("skin" + run + " eyes" + run, Worn(face));
                game.Do("click AgainButton");
            }
            Assert.Equal("0", game.Pref("Key_GhostDrugProCount"));
        }
    }

    [Fact]
    public void ARelayCountsOnceAndTheNewRunnersMetersGoOnToTheAchievement()
    {
        using (var game = new GameSession(Prefs("\"Key_EndlessMode_PlayerName\":\"Neo\",\"Key_RolerelayProCount\":1")))
        {
            ToEndless(game);
            WaitFor(game, "click UI_Ready_Go", 1);
            game.Do("click UI_Ready_Go");
            WaitFor(game, "click ActionRelay", 30);
            // 26 m of the 1000 m achievement.
            Assert.Equal("0.026", game.Pref("Key_AchieveProgress1"));

            game.Do("click ActionRelay", "wait 5");
            Assert.Equal("0", game.Pref("Key_RolerelayProCount"));
            object tasks = game.Instance("TaskAssetManager");
            IDictionary run = (IDictionary)tasks.GetType().GetField("oneShotCondition", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tasks);
            Assert.Equal(1, run[System.Enum.Parse(game.Type("GameCommon.TaskData+eTaskConditionType"), "UseRelay")]);

            // The new runner runs on from the revive point; his meters count toward the achievement.
            game.Do("wait 5");
            int meters = int.Parse(Regex.Match(game.Screen(), "label Distance: (\\d+)").Groups[1].Value);
            Assert.True(meters > 40);
            Assert.InRange(float.Parse(game.Pref("Key_AchieveProgress1"), System.Globalization.CultureInfo.InvariantCulture), (meters - 1) / 1000f, (meters + 1) / 1000f);
        }
    }

    [Fact]
    public void ADiamondReviveBeyondTheLastRevivePointTakesTheNearestBehind()
    {
        using (var game = new GameSession(Prefs("\"Key_EndlessMode_PlayerName\":\"Neo\"")))
        {
            ToEndless(game);
            WaitFor(game, "click UI_Ready_Go", 1);
            game.Do("click UI_Ready_Go");
            WaitFor(game, "UI_Main(Clone)", 15);
            game.Do("wait 2");

            // No run dies past the loaded roads' revive points (the last at 282 m); the revive is
            // handed such a death point as the dead state hands it his.
            object pb = InRunItemTests.Player(game);
            object diamond = System.Enum.Parse(game.Type("ReviveControl+ReviveType"), "Diamond");
            object deadPos = System.Activator.CreateInstance(game.Type("UnityEngine.Vector3"), 0f, 0f, 1000f);
            game.Type("ReviveControl").GetMethod("SetRevive").Invoke(null, new object[] { pb, diamond, deadPos, null });
            game.Do("wait 3");
            System.Func<float> z = () => (float)InRunItemTests.Get(InRunItemTests.Get(InRunItemTests.Get(pb, "transform"), "position"), "z");
            float revived = z();
            Assert.InRange(revived, 282f, 290f);
            // He runs on from there.
            game.Do("wait 2");
            Assert.True(z() > revived + 5);
        }
    }
}
